/*
 * Sets the rules for an interaction object. It contains activations, sends message, collaboration
 * and association links to other objects and anchor links to notes, and may carry message and
 * collaboration links that start and end on itself.
 */
namespace Elrevia.Together.DiagramInteraction.ModelPerformers
{
	using Elrevia.Together.OpenAPI3.ModuleManager.Basics;

	/// <summary>
	/// MetaData of the interaction object.
	/// </summary>
	public class InteractionObjectData : NodeMetaData
	{
		public InteractionObjectData() : base( MetaClasses.MC_OBJECT ) 
		{
			addChild( MetaClasses.MC_ACTIVATION );

			addOutgoing( MetaClasses.MC_MESSAGE_LINK, MetaClasses.MC_OBJECT );
			addOutgoing( MetaClasses.MC_COLLABORATION_LINK, MetaClasses.MC_OBJECT );
			addOutgoing( MetaClasses.MC_ASSOCIATION, MetaClasses.MC_OBJECT );
			addOutgoing( MetaClasses.MC_ANCHOR_LINK, MetaClasses.MC_NOTE );

			addSelfLink(  MetaClasses.MC_MESSAGE_LINK );
			addSelfLink(  MetaClasses.MC_COLLABORATION_LINK );
		}
	}
}
