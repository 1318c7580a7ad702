/*
 * Registers the design namespace metadata, which shares the namespace designator, so a design
 * package may hold interactions and notes and may link to interactions through MC_ICL.
 */
namespace Elrevia.Together.DiagramInteraction.ModelPerformers
{
	using Elrevia.Together.OpenAPI3.ModuleManager.Basics;

	/// <summary>
	/// MetaData of the design package.
	/// </summary>
	public class DesignPackageData : NodeMetaData
	{
		/// <summary>
		/// CTor.
		/// </summary>
		public DesignPackageData() : base( MetaClasses.MF_DESIG_NAMESPACE, MetaClasses.MT_DESIG_NAMESPACE, 
			MetaClasses.DESIG_NAMESPACE, MetaClasses.DESIG_NAMESPACE ) 
		{
			addChild( MetaClasses.MC_INTERACTION );
			addChild( MetaClasses.MC_NOTE );
			addOutgoing( MetaClasses.MC_ICL, MetaClasses.MC_INTERACTION );
		} 
	}
}
