/*
 * Connects VB.NET support to the host: Startup registers five extension providers, each under its
 * own Module.ExtType key, with the diagram slot taking a general ModuleExtensionProvider. OnLoad
 * runs Startup and Install runs Setup, and each then passes the module to the module manager's
 * Load.
 */
using System;

using Elrevia.Together.OpenAPI3;
using Elrevia.Together.OpenAPI3.Resources;
using Elrevia.Together.OpenAPI3.Model;
using Elrevia.Together.OpenAPI3.Model.Knowledge;
using Elrevia.Together.OpenAPI3.Extensibility;
using Elrevia.Together.OpenAPI3.ModuleManager;
using Elrevia.Together.OpenAPI3.ModuleManager.Basics;

using Elrevia.Together.DiagramBasics;

namespace Elrevia.Together.LanguageSupport.VBNET
{
	public class VBNETModule : BaseModule, ITogetherPlugin
	{
		public VBNETModule():base("Module.LanguageSupport.VBNET"){}

		public void OnLoad() 
		{ 
			this.Startup();
			ModuleManagerAccess.Manager.Load(this);
		}
		/// <summary>
		/// OnUnload is empty, so nothing that Startup registered is removed here.
		/// </summary>
		public void OnUnload() {}
		public void Install()
		{
			this.Setup();
			ModuleManagerAccess.Manager.Load(this);
		}
		public override void Startup() 
		{
			registerExtensionProvider("Module.ExtType.Action", new VBNetActionProvider());
			registerExtensionProvider("Module.ExtType.Property", new VbNetPropertyProvider());
			registerExtensionProvider("Module.ExtType.Resource", new VbNetResourceProvider());
			registerExtensionProvider("Module.ExtType.Model", new VbNetModelExtensionProvider());
			registerExtensionProvider("Module.ExtType.Diagram", new ModuleExtensionProvider());
		}
	}
}
