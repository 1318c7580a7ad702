namespace Elrevia.Together.GenDoc
{
using System;
using System.Windows.Forms;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.XMLExport;
using Elrevia.Together.XMLExport.Schema.Types;
using Elrevia.Together.GenDoc.Util;
	
	/// <summary>
	/// This class is instantiated after the user's choices have been collected. It passes all the required parameters to the corresponding xslt transformation.
	/// </summary>
	public partial class GenDocOptioner
	{
		#region private objects declaration
		
		/// <summary>
		/// This is static, so every instance shares one output folder, and the last SetOutputFolder
		/// call wins.
		/// </summary>
		private static string outDir = null;
		#endregion

		public const int SCOPE_ALL = Scope.ALL;
		public const int SCOPE_CURRENT = Scope.CURRENT_PACKAGE;
		public const int SCOPE_CURRENT_WITH_SUBPACKAGE = Scope.CURRECT_PACKAGE_WITH_SUBPACKAGES;
		public const int SCOPE_DIAGRAM = Scope.CURRENT_DIAGRAM;
		public const int ALL = Scope.ALL;
		public const int FIRST_LEVEL_PACKAGES = Scope.CURRENT_PACKAGE;
		public const int PACKAGE_AND_SUBPACKAGES = Scope.CURRECT_PACKAGE_WITH_SUBPACKAGES;
		public const int ONLY_DIAGRAM = Scope.CURRENT_DIAGRAM;

		/// <summary>
		/// Sets the output folder to which the documentation will be written.
		/// </summary>
		/// <param name="outDir">The out dir.</param>
		public static void SetOutputFolder(String outDir)
		{
			GenDocOptioner.outDir = outDir;
		}

		/// <summary>
		/// Returns the path to the temporary folder, to which the XMLModel is going to be generated.
		/// </summary>
		/// <returns></returns>
		public static String GetOutputFolder()
		{
			return outDir;
		}
		
		/// <summary>
		/// Returns the generated XML File.
		/// </summary>
		/// <returns></returns>
		public virtual String GetModelXmlFile()
		{
			// The XML export is written under the shared static output folder, so SetOutputFolder
			// must be called first; a null folder gives a path of "\model.xml".
			String xml = outDir + "\\" + "model.xml";
			XmlPlugin plugin = new XmlPlugin();
			plugin.exportModel( myRootObject, xml, ExportOptions);
			return xml;
		}

		/// <summary>
		/// Returns the generated XML File and logs its progress
		/// </summary>
		/// <param name="listener">ExportListener listening to export progress.</param>
		/// <returns></returns>
		public virtual String GetModelXmlFile(ExportListener listener)
		{
			String xml = outDir + "\\" + "model.xml";
			XmlPlugin plugin = new XmlPlugin();
			plugin.exportModel( myRootObject, xml, ExportOptions, listener);
			return xml;
		}

		/// <summary>
		/// Returns true if the given entity has allowed Visibility from the options. 
		/// Returns false for a null entity and true for an unknown Visibility. 
		/// </summary>
		/// <param name="entity"></param>
		/// <returns></returns>
		public bool isSatisfyOptions(Entity entity)
		{
			if (entity == null) {
				return false;
			}
			// The entity must be castable to PropertyMap, or this cast throws. The base value is
			// compared, so qualifiers on the stored visibility do not change the outcome.
			string visibility = Visibility.getBaseValue( ((PropertyMap)entity).getPropertyValue("Visibility") );
			if ( Visibility.PRIVATE.Equals(visibility) ) {
				return ExportOptions.getExportPrivateMembers();
			} else if ( Visibility.PROTECTED.Equals(visibility) ) {
				return ExportOptions.getExportProtectedMembers();
			} else if ( Visibility.INTERNAL.Equals(visibility) ) {
				return ExportOptions.getExportInternalMembers();
			} else if ( Visibility.PUBLIC.Equals(visibility) ) {
				return ExportOptions.getExportPublicMembers();
			} else if ( Visibility.PROTECTED_INTERNAL.Equals(visibility) ) {
				return ExportOptions.getExportProtectedInternalMembers();
			} else if ( Visibility.PACKAGE.Equals(visibility) ) {
				// Package-local export is never set from the configuration above, so this returns
				// whatever ModelExportOptions holds by default.
				return ExportOptions.getExportPackageLocalMembers();
			} 
			// Any visibility that matches none of the known values is treated as allowed.
			return true;
		}
	}
}
