/*
 * Registers the namespace metadata so a package may hold interactions and notes and may link to
 * interactions through MC_ICL, matching the project and design package rules.
 */
using Elrevia.Together.OpenAPI3.ModuleManager.Basics;

namespace Elrevia.Together.DiagramInteraction.ModelPerformers
{
	/// <summary>
	/// MetaData of the package.
	/// </summary>
	public class PackageData : NodeMetaData
	{
		/// <summary>
		/// CTor.
		/// </summary>
		public PackageData() : base( MetaClasses.MF_NAMESPACE, MetaClasses.MT_NAMESPACE, 
			MetaClasses.DESIG_NAMESPACE, MetaClasses.DESIG_NAMESPACE ) 
		{
			addChild( MetaClasses.MC_INTERACTION );
			addChild( MetaClasses.MC_NOTE );
			addOutgoing( MetaClasses.MC_ICL, MetaClasses.MC_INTERACTION );
		} 
	}
}
