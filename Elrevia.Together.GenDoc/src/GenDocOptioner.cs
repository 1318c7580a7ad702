/*
 * Holds the settings for one documentation run. Most values pass straight through to a
 * ConfigUtility built for the root entity, while the XSL and CSS paths, the scope and the context
 * element are kept only here. The ExportOptions getter builds the model export options once, from
 * the configured visibility flags and the scope, and caches them. The XML export, the satisfy
 * checks, the counters and the exported-element list all read that cached object, so
 * ExportOptions, or one of the GetModelXmlFile overloads, must run before them. calculateCounters
 * walks the in-scope elements to estimate how many output files and model tree nodes the run will
 * produce.
 */
using System;
using System.Collections;

using Elrevia.Together.OpenAPI3.Model.Utils;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.XMLExport;
using Elrevia.Together.OpenAPI3.Model.Enums;

using Elrevia.Together.GenDoc.Util;
using Elrevia.Together.OpenAPI3.Config;
using Elrevia.Together.OpenAPI3.Model;

namespace Elrevia.Together.GenDoc
{
	public partial class GenDocOptioner
	{

		public const bool notExportMSCoreLib = true;

		private Entity myRootObject = null;
		private string myXslFile;
		private string myCssFile;
		private int myScope;
		private Entity myContextElement = null;
		private ConfigUtility myConfig;
        private ModelExportOptions myModelExportOptions;
		private int myDiagramCount;
		private int myPackagesCount;
		private int myFilesTotalCount;
		private int myModelTreeNodesCount;
      


		public GenDocOptioner(Entity root)
		{
			this.myRootObject = root;
            // The config is created from the root passed here; SetRootObject later changes only
            // the entity that gets exported, not this config.
            this.myConfig = new ConfigUtility(root);
        }

		public Entity GetRootObject()
		{
			return myRootObject;
		}

		public void SetRootObject(Entity root)
		{
			myRootObject = root;
		}

		public string WindowTitle
		{
			get
			{
				return myConfig.WindowTitle;
			}
		}
		public string DocTitle
		{
			get
			{
				return myConfig.DocTitle;
			}
		}
		public string Header
		{
			get
			{
				return myConfig.Header;
			}
		}
		public string Footer
		{
			get
			{
				return myConfig.Footer;
			}
		}
		public string Bottom
		{
			get
			{
				return myConfig.Bottom;
			}
		}

		public bool InternalBrowser
		{
			get
			{
				return myConfig.InternalBrowser;
			}
		}
		public NavigationViewType NavViewType
		{
			get
			{
				return myConfig.NavViewType;
			}
		}
		public bool GenerateTree
		{
			get
			{
				return myConfig.GenerateTree;
			}
		}
		public bool GenerateIndex
		{
			get
			{
				return myConfig.GenerateIndex;
			}
		}
		public bool GenerateUse
		{
			get
			{
				return myConfig.GenerateUse;
			}
		}
		public bool GenerateHelp
		{
			get
			{
				return myConfig.GenerateHelp;
			}
		}
		public bool SplitIndex
		{
			get
			{
				// Always false, whatever the configuration holds.
				return false;
			}
		}
		public bool GenerateNavbar
		{
			get
			{
				return myConfig.GenerateNavbar;
			}
		}		
		public bool Navigation
		{
			get
			{
				return myConfig.IncludeNavTree;
			}
			set
			{
				myConfig.IncludeNavTree = value;
			}
		}

		public bool GenerateImages
		{
			get
			{
				return myConfig.IncludeImages;
			}
			set
			{
				myConfig.IncludeImages = value;
			}
		}

        public bool LaunchViewer
		{
			get
			{
				return myConfig.LaunchBrowser;
			}
			set
			{
				myConfig.LaunchBrowser = value;
			}
		}
        public String OutputFolder
		{
			get
			{
				return myConfig.OutputFolder;
			}

			set
			{
                myConfig.OutputFolder = value;
			}
		}
		public String XSLTransformation
		{
			get
			{
				return myXslFile;
			}

			set
			{
				myXslFile = value;
			}
		}
		public String CSSPath
		{
			get
			{
				return myCssFile;
			}

			set
			{
				myCssFile = value;
			}
		}
		public int GenerationScope
		{
			get
			{
				return myScope;
			}

			set
			{
				myScope = value;
			}
		}
		public Entity ContextElement
		{
			get
			{
				return myContextElement;
			}

			set
			{
				myContextElement = value;					
			}
		}

        /// <summary>
        /// Built on first read and cached, so later config changes are not picked up. The setter
        /// replaces the cached object, and assigning null makes the next read rebuild it.
        /// </summary>
        public virtual ModelExportOptions ExportOptions 
		{
			get
			{
                if (myModelExportOptions != null)
                    return myModelExportOptions;

                ModelExportOptions options = new ModelExportOptions(this.myRootObject);
                options.setExportPublicMembers(myConfig.IncludePublic);
                options.setExportProtectedInternalMembers(myConfig.IncludeProtectedInternal);
                options.setExportInternalMembers(myConfig.IncludeInternal);
                options.setExportProtectedMembers(myConfig.IncludeProtected);
                options.setExportPrivateMembers(myConfig.IncludePrivate);

				//exclude subpackgaes generation
				if (this.myScope ==1 || this.myScope == 3) 
				{
					// For scope 1 or 3, subpackages are left out of the export; other scope values
					// keep the exporter's default.
					options.setExportSubpackages(false);
				}
				myModelExportOptions = options;

				return myModelExportOptions;
			}
			set
			{
				myModelExportOptions = value;
			}
		}


        /// <summary>
        /// These checks and getExportedElements read the cached field directly, so ExportOptions
        /// must have been read first; with the field still null they throw.
        /// </summary>
        public bool isSatisfy(Entity entity)
        {
            return myModelExportOptions.isSatisfy(entity);
        }
        private bool isSatisfyScope(Entity modelEntity)
        {
            return myModelExportOptions.isSatisfyScope(modelEntity);
        }

        public int getDiagramCount()
        {
            return myDiagramCount;
        }

		public int getPackagesCount()
		{
			return myPackagesCount;
		}

		public int getFilesTotalCount()
		{
			return myFilesTotalCount;
		}

		public int getModelTreeNodesCount()
		{
			return myModelTreeNodesCount;
		}

		/// <summary>
		/// Resets all four counters and recomputes them. If no export options are cached yet, the
		/// loop does not run and only the fixed six files are counted.
		/// </summary>
		public void calculateCounters()
		{
			myDiagramCount = 0;
			myPackagesCount = 0;
			myFilesTotalCount = 0;
			myModelTreeNodesCount = 0;
			for (int i = 0; myModelExportOptions != null 
                        && i < myModelExportOptions.getInScopeElements().Count; i++)
            {
				Entity modelEntity = (Entity)myModelExportOptions.getInScopeElements()[i];

				// A package adds four files and one node, a diagram one file and one node, and a
				// classifier two files and two nodes; any other non-link element adds one node
				// only. Example: one package, one diagram and two classes give 4+1+2+2 = 9 files,
				// 15 with the fixed six, and 1+1+2+2 = 6 nodes.
				if (ModelUtil.isPackage(modelEntity))
				{
					myPackagesCount++;
					myFilesTotalCount+=4;
					myModelTreeNodesCount++;
				}
				else if (ModelUtil.isDiagram(modelEntity))
				{
					myDiagramCount++;
					myFilesTotalCount++;
					myModelTreeNodesCount++;
				}
				else if (ModelUtil.isClassifier(modelEntity))
				{
					myFilesTotalCount+=2;
					myModelTreeNodesCount+=2;
				}
				else if(!ModelUtil.isLink(modelEntity))
				{
					myModelTreeNodesCount++;
				}
			}
			// Six files are added on top of the per-element counts, whatever the model contains.
			myFilesTotalCount+=6;
		}

        public virtual IEnumerable getExportedElements()
        {
            return myModelExportOptions.getInScopeElements();
        }
	}
}
