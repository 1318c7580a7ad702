using Elrevia.Together.OpenAPI3.ModuleManager.Basics;

namespace Elrevia.Together.DiagramInteraction.ModelPerformers 
{
	/// <summary>
	/// MetaData of the return link.
	/// </summary>
	public class ReturnLinkData : LinkMetaData
	{
		/// <summary>
		/// CTor.
		/// </summary>
		public ReturnLinkData() : base( MetaClasses.MC_RETURN_LINK ) 
		{
		}
	}
}
