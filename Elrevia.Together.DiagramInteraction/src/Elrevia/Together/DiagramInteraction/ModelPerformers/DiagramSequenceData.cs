/*
 * Registers the sequence diagram as an interaction diagram with the sequence designator, and lets
 * it have outgoing MC_ICL links to interactions.
 */
using Elrevia.Together.OpenAPI3.ModuleManager.Basics;

namespace Elrevia.Together.DiagramInteraction.ModelPerformers 
{
	/// <summary>
	/// MetaData of the sequence diagram.
	/// </summary>
	public class DiagramSequenceData : DiagramMetaData
	{
		public DiagramSequenceData() : base( MetaClasses.MT_DIAGRAM_INTERACTION,
			MetaClasses.DIAGRAM_INTERACTION, MetaClasses.DESIG_SEQUENCE ) 
		{
			addOutgoing( MetaClasses.MC_ICL, MetaClasses.MC_INTERACTION );
		}
	}
}
