/*
 * Sets the rules for an activation. Activations nest and may hold conditional blocks. From an
 * activation, a message may go to an object, an activation or a conditional; a return link may go
 * to an activation or a conditional; an anchor link may go to a note; and a message may loop back
 * to itself.
 */
using Elrevia.Together.OpenAPI3.ModuleManager.Basics;

namespace Elrevia.Together.DiagramInteraction.ModelPerformers
{
	/// <summary>
	/// MetaData of the activation.
	/// </summary>
	public class ActivationData : NodeMetaData
	{
		public ActivationData() : base( MetaClasses.MC_ACTIVATION ) 
		{
			addChild( MetaClasses.MC_ACTIVATION );
			addChild( MetaClasses.MC_CONDITIONAL );

			addOutgoing( MetaClasses.MC_MESSAGE_LINK, MetaClasses.MC_OBJECT );
			addOutgoing( MetaClasses.MC_MESSAGE_LINK, MetaClasses.MC_ACTIVATION );
			addOutgoing( MetaClasses.MC_MESSAGE_LINK, MetaClasses.MC_CONDITIONAL );
			
			addOutgoing( MetaClasses.MC_RETURN_LINK, MetaClasses.MC_ACTIVATION );
			addOutgoing( MetaClasses.MC_RETURN_LINK, MetaClasses.MC_CONDITIONAL );
			addOutgoing( MetaClasses.MC_ANCHOR_LINK, MetaClasses.MC_NOTE );

			addSelfLink(  MetaClasses.MC_MESSAGE_LINK );
		}
	}
}
