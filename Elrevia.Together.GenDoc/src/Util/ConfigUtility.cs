/*
 * Loads documentation settings once from the configuration of the project that contains a given
 * model entity, falling back to the solution configuration, and exposes them as properties. The
 * constructor picks the configuration level first and then reads every setting, so all getters
 * return values cached at construction. Most settings are read-only and come straight from
 * existing items. The four local options (images, navigation tree, browser launch, output folder)
 * go through getLocalOption, which creates a missing item with a default. Assigning one of those
 * four properties writes the configuration item first and then updates the cached field.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Elrevia.Together.OpenAPI3.Model.Utils;
using Elrevia.Together.OpenAPI3.Config;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Draw = Elrevia.Together.DrawingSurface;
using Point = System.Drawing.Point;
using Rect = System.Drawing.Rectangle;
using Elrevia.Together.GenDoc.Util;

namespace Elrevia.Together.GenDoc.Util
{

	public class ConfigUtility
	{
		/// <summary>
		/// Keys of the local options that this class may create and that have public setters; the
		/// other settings are looked up by inline keys in loadConfig.
		/// </summary>
		private const string GENDOC_IMAGES = "Gendoc.Images";
		private const string GENDOC_NAVIGATION_TREE = "Gendoc.NavigationTree";
		private const string GENDOC_LAUNCH_BROWSER = "Gendoc.LaunchBrowser";
		private const string GENDOC_OUTPUT_FOLDER = "Gendoc.OutputFolder";

		/// <summary>
		/// Configuration level chosen by getConfigLevel; every read and write in this class goes to
		/// this one object.
		/// </summary>
		private IDesignerConfig myConfig;
		private string myWindowTitle;
		private string myDocTitle;
		private string myHeader;
		private string myFooter;
		private string myBottom;
		private bool myInternalBrowser;
		private NavigationViewType myNavViewType;
		private bool myGenerateTree;
		private bool myGenerateIndex;
		private bool myGenerateUse;
		private bool myGenerateHelp;
		private bool myGenerateNavbar;
		private bool mySplitIndex;
		private bool myIncludePublic;
		private bool myIncludePrivate;
		private bool myIncludeProtected;
		private bool myIncludeProtectedInternal;
		private bool myIncludeInternal;
		private bool myIncludeImages;
		private bool myIncludeNavigationTree;
		private bool myLaunchBrowser;
		private string myOutputFolder;

		public ConfigUtility(Entity root)
		{
			// getConfigLevel must run before loadConfig, because loadConfig reads every value from
			// myConfig.
			myConfig = getConfigLevel(root);
			loadConfig();
		}
		public string WindowTitle
		{
			get
			{
				return myWindowTitle; 
			}
		}
		public string DocTitle
		{
			get
			{
				return myDocTitle;
			}
		}
		public string Header
		{
			get
			{
				return myHeader;
			}
		}
		public string Footer
		{
			get
			{
				return myFooter;
			}
		}
		public string Bottom
		{
			get
			{
				return myBottom;
			}
		}
		public bool InternalBrowser
		{
			get
			{
				return myInternalBrowser;
			}
		}

		public bool IncludeImages
		{
			get
			{
				return myIncludeImages;
			}
			set
			{
				// The configuration item is written before the field, so after the call the cached
				// value and the stored value are equal; the other setters follow the same order.
				setLocalOption(GENDOC_IMAGES, value);
				myIncludeImages = value;
			}
	}

		public bool IncludeNavTree
		{
			get
			{
				return myIncludeNavigationTree;
			}
			set
			{
				setLocalOption(GENDOC_NAVIGATION_TREE, value);
				myIncludeNavigationTree = value;
			}
	}
		public NavigationViewType NavViewType
		{
			get
			{
				return myNavViewType;
			}
		}
		public bool GenerateTree
		{
			get
			{
				return myGenerateTree;
			}
		}
		public bool GenerateIndex
		{
			get
			{
				return myGenerateIndex;
			}
		}
		public bool GenerateUse
		{
			get
			{
				return myGenerateUse;
			}
		}
		public bool GenerateHelp
		{
			get
			{
				return myGenerateHelp;
			}
		}
		public bool GenerateNavbar
		{
			get
			{
				return myGenerateNavbar;
			}
		}
		public bool SplitIndex
		{
			get
			{
				return mySplitIndex;
			}
		}
		public bool IncludePublic
		{
			get
			{
				return myIncludePublic;
			}
		}
		public bool IncludePrivate
		{
			get
			{
				return myIncludePrivate;
			}
		}
		public bool IncludeProtected
		{
			get
			{
				return myIncludeProtected;
			}
		}
		public bool IncludeProtectedInternal
		{
			get
			{
				return myIncludeProtectedInternal;
			}
		}
		public bool IncludeInternal
		{
			get
			{
				return myIncludeInternal;
			}
		}
        public bool LaunchBrowser {
			get
			{
				return myLaunchBrowser;
			}
			set
			{
				setLocalOption(GENDOC_LAUNCH_BROWSER, value);
				myLaunchBrowser = value;
			}
		}
		public string OutputFolder
		{
			get
			{
				return myOutputFolder;
			}
			set
			{
				setLocalOption(GENDOC_OUTPUT_FOLDER, value);
				myOutputFolder = value;
			}
		}


		//Helper methods
    	private void loadConfig()
		{
			// These keys must already exist, because unlike the local options a missing item here
			// is not created. The string settings use an as-cast, which yields null for a
			// non-string value, while the bool and enum settings use a direct cast that needs a
			// value of exactly that type.
			myWindowTitle = myConfig.Items["Gendoc.WindowTitle"].Value as string;
			myDocTitle = myConfig.Items["Gendoc.DocTitle"].Value as string;
			myHeader = myConfig.Items["Gendoc.Header"].Value as string;
			myFooter = myConfig.Items["Gendoc.Footer"].Value as string;
			myBottom = myConfig.Items["Gendoc.Bottom"].Value as string;
			myInternalBrowser = (bool)myConfig.Items["Gendoc.InternalBrowser"].Value;
			myNavViewType = (NavigationViewType)myConfig.Items["Gendoc.NavigationViewType"].Value;
			myGenerateTree = (bool)myConfig.Items["Gendoc.GenerateTree"].Value;
			myGenerateIndex = (bool)myConfig.Items["Gendoc.GenerateIndex"].Value;
			myGenerateUse =(bool)myConfig.Items["Gendoc.GenerateUse"].Value;
			myGenerateHelp = (bool)myConfig.Items["Gendoc.GenerateHelp"].Value;
			myGenerateNavbar = (bool)myConfig.Items["Gendoc.GenerateNavbar"].Value;
			myIncludePublic = (bool)myConfig.Items["Gendoc.Public"].Value;
			myIncludePrivate = (bool)myConfig.Items["Gendoc.Private"].Value;
			myIncludeProtected = (bool)myConfig.Items["Gendoc.Protected"].Value;
			myIncludeProtectedInternal = (bool)myConfig.Items["Gendoc.ProtectedInternal"].Value;
			myIncludeInternal = (bool)myConfig.Items["Gendoc.Internal"].Value;
			// The three flags default to true and the output folder defaults to an empty string;
			// on first creation the default also fixes the item's stored type, so GENDOC_IMAGES
			// becomes a bool item.
			myIncludeImages = (bool)getLocalOptionValue(GENDOC_IMAGES, true);
			myIncludeNavigationTree = (bool)getLocalOptionValue(GENDOC_NAVIGATION_TREE, true);
			myLaunchBrowser = (bool)getLocalOptionValue(GENDOC_LAUNCH_BROWSER, true);
			myOutputFolder = (string)getLocalOptionValue(GENDOC_OUTPUT_FOLDER, "");

		}
      

		/// <summary>
		/// Goes through getLocalOption, so assigning an option that does not exist yet first
		/// creates it with the new value and then assigns the same value again; a null name or
		/// value is ignored.
		/// </summary>
		private void setLocalOption(string name, object value)
		{
			IDesignerConfigItem item = getLocalOption(name, value);
			if(item == null)
				return;
			item.Value = value;
		}
		/// <summary>
		/// Returns the stored value, or the passed default whenever getLocalOption returns null, as
		/// it does for a null name or default.
		/// </summary>
		private object getLocalOptionValue(string name, object value)
		{
			IDesignerConfigItem item = getLocalOption(name, value);
			return item != null ? item.Value : value;
		}
		private IDesignerConfigItem getLocalOption(string name, object value)
		{
			// A null value yields null because its runtime type is needed to create the item.
			if (name == null || value == null)
				return null;
			IDesignerConfigItem item = myConfig.Items[name];
			if (item == null)
				item = myConfig.CreateItem(name, value.GetType(), value);
			return item;
		}

		private static IDesignerConfig getConfigLevel(Entity context)
		{
			IDesignerConfig config = null;
			Element project = null;
			// A Project entity owns its configuration directly; any other entity is walked up to
			// its enclosing Project.
			if("Project".Equals(context.getUniqueName().getMetaclass()))
				project = context;
			else
				project = ModelSearchHelper.FindParentByMetaclass(context, new String[] {"Project"});
			// The project configuration is looked up by the project's $name; when no project is
			// found or it has no configuration, the solution configuration is used instead.
			if(project != null)
				config = TogetherConfigManagerAccess.Instance.GetConfigForProject(project.getPropertyValue("$name"));
			if(config == null)
				config = TogetherConfigManagerAccess.Instance.GetConfigForSolution();
			return config;
		}
	}
}
