/*
 * Plugs the design pattern providers into the module manager. Setup registers only the action
 * provider. Startup registers the diagram, model, action, resource and property providers, then
 * gives the resource provider its bitmaps.
 */
using System;
using Elrevia.Together.OpenAPI3.ModuleManager;
using Elrevia.Together.OpenAPI3.ModuleManager.Basics;
using Elrevia.Together.OpenAPI3.Resources;
using Elrevia.Together.DesignPatterns.Actions;
using Elrevia.Together.DesignPatterns.Model.ViewMaps;
using Elrevia.Together.DesignPatterns.Model.Performers;

namespace Elrevia.Together.DesignPatterns
{
	/// <summary> Module that registers the pattern extension providers </summary>
	public class PatternModule : BaseModule
	{
		public PatternModule() : base("Module.DesignPatterns.Model")
		{
		}

		public override void Setup()
		{
			registerExtensionProvider("Module.ExtType.Action", new PatternActionExtensionProvider());
		}

		public override void Startup()
		{
			registerExtensionProvider("Module.ExtType.Diagram", new PatternDiagramExtensionProvider());
			registerExtensionProvider("Module.ExtType.Model", new PatternModelExtensionProvider());
			registerExtensionProvider("Module.ExtType.Action", new PatternActionExtensionProvider());

			// The resource provider is kept in a local so the same registered instance receives
			// the bitmap mappings below.
			ResourceExtensionProvider resources = new ResourceExtensionProvider();
			registerExtensionProvider("Module.ExtType.Resource", resources);

			PropertyExtensionProvider properties = new PatternPropertyExtensionProvider();
			registerExtensionProvider("Module.ExtType.Property", properties);

			// "Pattern" and "Pattern Link" each map to one image name, and that name is used for
			// both the toolbar and the tree bitmaps.
			resources.registerResource("Pattern", BitmapType.Toolbar, "tran_pattern");
			resources.registerResource("Pattern Link", BitmapType.Toolbar, "tran_patternlink");
			resources.registerResource("Pattern", BitmapType.Tree, "tran_pattern");
			resources.registerResource("Pattern Link", BitmapType.Tree, "tran_patternlink");
		}
	}
}
