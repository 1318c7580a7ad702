/*
 * Registers the project metadata: a project may hold interactions and notes as children and may
 * have outgoing MC_ICL links to interactions, the same rules the package metadata registers.
 */
using Elrevia.Together.OpenAPI3.ModuleManager.Basics;

namespace Elrevia.Together.DiagramInteraction.ModelPerformers
{
	/// <summary>
	/// MetaData of the project.
	/// </summary>
	public class ProjectData : MetaData
	{
		/// <summary>
		/// CTor.
		/// </summary>
		public ProjectData() : base( MetaClasses.CATEGORY_PROJECT, MetaClasses.MF_PROJECT, 
				MetaClasses.MT_PROJECT, MetaClasses.DESIG_PROJECT, MetaClasses.DESIG_PROJECT ) 
		{
			addChild( MetaClasses.MC_INTERACTION );
			addChild( MetaClasses.MC_NOTE );
			addOutgoing( MetaClasses.MC_ICL, MetaClasses.MC_INTERACTION );
		} 
	}
}
