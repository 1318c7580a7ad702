/*
 * Gives a conditional statement block the activation's containment and message rules: it holds
 * activations and nested conditionals, sends messages to objects, activations and conditionals,
 * anchors notes and allows self messages, but registers no return links.
 */
using Elrevia.Together.OpenAPI3.ModuleManager.Basics;

namespace Elrevia.Together.DiagramInteraction.ModelPerformers
{
	/// <summary>
	/// MetaData of the conditional statement block.
	/// </summary>
	public class StatementBlockData : NodeMetaData
	{
		public StatementBlockData() : base( MetaClasses.MC_CONDITIONAL ) 
		{
			addChild( MetaClasses.MC_ACTIVATION );
			addChild( MetaClasses.MC_CONDITIONAL );

			addOutgoing( MetaClasses.MC_MESSAGE_LINK, MetaClasses.MC_OBJECT );
			addOutgoing( MetaClasses.MC_MESSAGE_LINK, MetaClasses.MC_ACTIVATION );
			addOutgoing( MetaClasses.MC_MESSAGE_LINK, MetaClasses.MC_CONDITIONAL );
			addOutgoing( MetaClasses.MC_ANCHOR_LINK, MetaClasses.MC_NOTE );

			addSelfLink( MetaClasses.MC_MESSAGE_LINK );
		}
	}
}
