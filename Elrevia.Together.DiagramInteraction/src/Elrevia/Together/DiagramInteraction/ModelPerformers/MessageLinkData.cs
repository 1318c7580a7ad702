/*
 * Lets a message link own an outgoing MC_DM_DEPENDENCY link to METHODS, which is the link that
 * binds a message to an operation.
 */
using Elrevia.Together.OpenAPI3.ModuleManager.Basics;

namespace Elrevia.Together.DiagramInteraction.ModelPerformers
{
	/// <summary>
	/// MetaData of the message link.
	/// </summary>
	public class MessageLinkData : LinkMetaData
	{
		public MessageLinkData() : base( MetaClasses.MC_MESSAGE_LINK ) 
		{
			addOutgoing( LinkMetaclasses.MC_DM_DEPENDENCY, LinkMetaclasses.METHODS );
		}
	}
}
