/*
 * Registers the collaboration diagram as an interaction diagram with the collaboration designator,
 * and lets it have outgoing MC_ICL links to interactions, as the sequence diagram does.
 */
using Elrevia.Together.OpenAPI3.ModuleManager.Basics;

namespace Elrevia.Together.DiagramInteraction.ModelPerformers 
{
	/// <summary>
	/// MetaData of the collaboration diagram.
	/// </summary>
	public class DiagramCollaborationData	: DiagramMetaData
	{
		public DiagramCollaborationData() : base( MetaClasses.MT_DIAGRAM_INTERACTION,
			MetaClasses.DIAGRAM_INTERACTION, MetaClasses.DESIG_COLLABORATION )
		{
			addOutgoing( MetaClasses.MC_ICL, MetaClasses.MC_INTERACTION );
		}
	}
}
