/*
 * An interaction container accepts interaction objects as children; the second base argument is
 * passed as true.
 */
using Elrevia.Together.OpenAPI3.ModuleManager.Basics;

namespace Elrevia.Together.DiagramInteraction.ModelPerformers
{
	/// <summary>
	/// MetaData of the Interaction container.
	/// </summary>
	public class InteractionContainerData : NodeMetaData
	{
		/// <summary>
		/// CTor.
		/// </summary>
		public InteractionContainerData() : base( MetaClasses.MC_INTERACTION, true ) 
		{
			addChild( MetaClasses.MC_OBJECT );
		}
	}
}
