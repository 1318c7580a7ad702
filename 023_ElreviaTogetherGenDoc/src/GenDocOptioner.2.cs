namespace Elrevia.Together.GenDoc
{
using System;
using System.Windows.Forms;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.UIIntegration.NodeViewFactory;
using Elrevia.Together.XMLExport;
using Elrevia.Together.XMLExport.Schema.Types;
using Elrevia.Together.GenDoc.Util;
	
	/// <summary>
	/// This class is instantiated after the user's choices have been collected. It passes all the required parameters to the corresponding xslt transformation.
	/// </summary>
	public class GenDocOptioner
	{
		#region private objects declaration
		
		private Entity rootEntity = null;  
		/// <summary>
		/// This is static, so every instance shares one output folder, and the last SetOutputFolder
		/// call wins.
		/// </summary>
		private static string outDir = null;
		private bool navigation;
		private int scope;
		private Entity contextElement;
		private bool images;
		private string xsl = null;
		private bool launchViewer;
		private ModelExportOptions expOptions;
		private ConfigUtility config; 

		#endregion

		/// <summary>
		/// Initializes a new instance of the <see cref="GenDocOptioner"/> class.
		/// </summary>
		/// <param name="root">The root.</param>
		public GenDocOptioner(Entity root)
		{
			this.rootEntity = root;
			// All title, header, footer and generation flags are read live from this
			// configuration, which is tied to the root entity.
			config = new ConfigUtility(root);
		}

		/// <summary>
		/// Gets the root object of the documentation.
		/// </summary>
		/// <returns></returns>
		public Entity GetRootObject()
		{
			return rootEntity;
		}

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
			// Each call rebuilds ExportOptions from the current configuration and scope, so
			// changes made through the ExportOptions setter are not used here.
			plugin.exportModel( rootEntity, xml, ExportOptions);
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
			plugin.exportModel( rootEntity, xml, ExportOptions, listener);
			return xml;
		}

		public string WindowTitle
		{
			get{ return config.WindowTitle;}
		}

		public string DocTitle
		{
			get{ return config.DocTitle;}
		}

		public string Header
		{
			get{ return config.Header;}
		}

		public string Footer
		{
			get{ return config.Footer;}
		}

		public string Bottom
		{
			get{ return config.Bottom;}
		}

		public bool InternalBrowser
		{
			get{ return config.InternalBrowser;}
		}

		public bool GenerateTree
		{
			get{ return config.GenerateTree;}
		}

		public bool GenerateIndex
		{
			get{ return config.GenerateIndex;}
		}

		public bool GenerateUse
		{
			get{ return config.GenerateUse;}
		}

		public bool GenerateHelp
		{
			get{ return config.GenerateHelp;}
		}

		public bool SplitIndex
		{
			// Split indexes are always off, whatever the configuration says.
			get{ return false;}
		}

		public bool GenerateNavbar
		{
			get{ return config.GenerateNavbar;}
		}

		/// <summary>
		/// Returns whether or not the navigation within the documentation should include applet.
		/// This parameter will be passed to the xslt.
		/// </summary>
		public bool Navigation
		{
			get{return this.navigation;}
			set{ this.navigation = value;}
		}

		/// <summary>
		/// Returns whether or not diagrams must be converted to images. 
		/// This parameter will be passed to the xslt.
		/// </summary>
		public bool GenerateImages
		{
			get{return this.images;}
			set{ this.images = value;}
		}

		/// <summary>
		/// Returns whether or not viewer must be launched
		/// at the end of the generation. 
		/// This parameter will be passed to the xslt.
		/// </summary>
		public bool LaunchViewer
		{
			get{return this.launchViewer;}
			set{ this.launchViewer = value;}
		}

		/// <summary>
		/// Returns the default name of the xsl.
		/// </summary>
		public string XSLTransformation
		{
			get{return xsl;}
			set{ this.xsl = value;}
		}

		/// <summary>
		/// Returns the generation scope
		/// </summary>
		public int GenerationScope
		{
			get{return scope;}
			set{ this.scope = value;}
		}

		/// <summary>
		/// Returns the context element for the generation 
		/// </summary>
		public Entity ContextElement
		{
			get{return contextElement;}
			set{ this.contextElement = value;}
		}

		/// <summary>
		/// Returns the ModelExportOptions for the documentation generation.
		/// </summary>
		public virtual ModelExportOptions ExportOptions
		{
			get
			{
				// A fresh options object is built on every get from the configuration and scope.
				// The stored field is overwritten, so an assigned value never survives the next
				// read.
				ModelExportOptions options = new ModelExportOptions();
				options.setExportPublicMembers(config.IncludePublic);
				options.setExportProtectedInternalMembers(config.IncludeProtectedInternal);
				options.setExportInternalMembers(config.IncludeInternal);
				options.setExportProtectedMembers(config.IncludeProtected);
				options.setExportPrivateMembers(config.IncludePrivate);
				// Subpackages are left at the library default for ALL and
				// CURRECT_PACKAGE_WITH_SUBPACKAGES, and switched off only for the current diagram
				// or the current package.
				if ( (scope == Scope.CURRENT_DIAGRAM) || (scope == Scope.CURRENT_PACKAGE))
				{
					options.setExportSubpackages( false );
				}
				expOptions = options;
				return expOptions;
			}
			set { expOptions = value; }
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
