/*
 * Registers the collaboration link metaclass and adds no children or outgoing links of its own.
 */
using Elrevia.Together.OpenAPI3.ModuleManager.Basics;

namespace Elrevia.Together.DiagramInteraction.ModelPerformers
{
	/// <summary>
	/// MetaData of the collaboration link.
	/// </summary>
	public class CollaborationLinkData : LinkMetaData
	{
		public CollaborationLinkData() : base( MetaClasses.MC_COLLABORATION_LINK ) 
		{
		}
	}
}
