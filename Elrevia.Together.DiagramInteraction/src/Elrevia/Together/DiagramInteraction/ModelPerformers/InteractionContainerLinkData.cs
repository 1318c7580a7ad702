namespace Elrevia.Together.DiagramInteraction.ModelPerformers
{
	using Elrevia.Together.OpenAPI3.ModuleManager.Basics;

	/// <summary>
	/// MetaData of the Interaction container link.
	/// </summary>
	public class InteractionContainerLinkData : LinkMetaData
	{
		/// <summary>
		/// CTor.
		/// </summary>
		public InteractionContainerLinkData() : base( MetaClasses.MC_ICL, true )
		{
		}
	}
}
