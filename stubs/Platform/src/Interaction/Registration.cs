// Stands in for the registration calls of the platform's module API that the interaction diagrams
// (DiagramInteraction) make: modules and performers known by interface, performers under three to six loose keys,
// reference updaters of links and nodes, layout factories of diagram kinds, icons with all their
// qualifiers. Layout factories and reference updaters are kept for lookup like the other
// registrations (first key: the metaclass).
using System.Collections;
using Elrevia.Together.OpenAPI3.Resources;

namespace Elrevia.Together.OpenAPI3.ModuleManager
{
	public partial interface IModule
	{
		string Name { get; }
	}

	public partial interface IModuleManager
	{
		void Load(IModule module);
	}
}

namespace Elrevia.Together.Core
{
	public partial class ModuleManagerImpl
	{
		public void Load(Elrevia.Together.OpenAPI3.ModuleManager.IModule module)
		{
			Load((Elrevia.Together.OpenAPI3.ModuleManager.Basics.BaseModule)module);
		}
	}
}

namespace Elrevia.Together.OpenAPI3.Model.Extension.Performers
{
	/// <summary>What a module registers to act on model changes.</summary>
	public partial interface IPerformer
	{
	}
}

namespace Elrevia.Together.OpenAPI3.ModuleManager.Basics
{
	public partial class BaseModule : Elrevia.Together.OpenAPI3.ModuleManager.IModule
	{
	}

	public partial class ModelExtensionProvider
	{
		public void addPerformer(object category, object key1, object performer)
		{
			addPerformer(new object[] { category, key1, performer });
		}

		public void addPerformer(object category, object key1, object key2, object performer)
		{
			addPerformer(new object[] { category, key1, key2, performer });
		}

		public void addPerformer(object category, object key1, object key2, object key3, object performer)
		{
			addPerformer(new object[] { category, key1, key2, key3, performer });
		}

		public void addPerformer(object category, object key1, object key2, object key3, object key4, object performer)
		{
			addPerformer(new object[] { category, key1, key2, key3, key4, performer });
		}

		internal static readonly ArrayList m_referenceUpdaters = new ArrayList();

		/// <summary>data: the link kind, optionally its source kind, destination kind and diagram kind, then the updater.</summary>
		public void addLinkReferenceUpdater(params object[] data)
		{
			m_referenceUpdaters.Add(data);
		}

		/// <summary>data: the node kind, the diagram kind, then the updater.</summary>
		public void addNodeReferenceUpdater(params object[] data)
		{
			m_referenceUpdaters.Add(data);
		}
	}

	public partial class DiagramExtensionProvider
	{
		public static ArrayList LayoutFactories = new ArrayList();

		/// <summary>data: the diagram kind, its view type, then the layout factory.</summary>
		public virtual void addLayoutFactory(params object[] data)
		{
			Elrevia.Together.InternalAPI.Diagram.DiagramRegistry.Add(LayoutFactories, data);
		}
	}

	public partial class ResourceExtensionProvider
	{
		/// <summary>An icon of one view type of a metaclass; the language, stereotype and qualifier may be null.</summary>
		public void registerResource(string name, string language, string stereotype, string qualifier, string viewtype, BitmapType type, string resourceName)
		{
			string key = name;
			if (stereotype != null)
				key += "|" + stereotype;
			if (qualifier != null)
				key += "|" + qualifier;
			registerResource(key, language, viewtype, type, resourceName);
		}
	}
}
