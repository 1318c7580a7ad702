// Stands in for the platform's side of the model performers (Elrevia.Together.OpenAPI3.Model.Extension.Performers):
// what the model asks of the performers the modules register when an element is created, deleted,
// renamed or has a property read or set, and how the performer bases answer.
using System.Collections;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.OpenAPI3.Model.Extension.Performers
{
	/// <summary>A PROPERTY performer: reads a property and tells whether a value may be set.</summary>
	public partial interface IPropertyRules
	{
		string ReadValue(Element element, string key);
		bool CanChange(Element element, string key, string value);
	}

	/// <summary>A DELETE performer that deletes the entity itself: true when it did.</summary>
	public partial interface IDeleteStep
	{
		bool PerformDelete(Entity entity);
	}

	/// <summary>A DELETE performer that acts before the entity is deleted.</summary>
	public partial interface IPreDeleteStep
	{
		void BeforeDelete(Entity entity);
	}

	/// <summary>A POST_DELETE performer.</summary>
	public partial interface IPostDeleteStep
	{
		void AfterDelete(Entity entity);
	}

	/// <summary>A POST_PROPERTY performer.</summary>
	public partial interface IPostPropertyStep
	{
		void AfterSet(Element element, string key, string newValue, string oldValue);
	}

	/// <summary>A CREATE performer that acts once the element is made.</summary>
	public partial interface IPostCreateStep
	{
		void AfterCreate(Entity parent, Entity child);
	}

	/// <summary>A CREATE_REFERENCE performer: whether an entity may go on a diagram, and as what.</summary>
	public partial interface IReferenceCreateStep
	{
		bool IsCreatable(Entity origin, Reference container, ReferenceCollection refCollection, PropertyMap template);
		UniqueNameDescriptor PerformCreate(Entity origin, Reference container, ReferenceCollection refCollection, PropertyMap template);
	}

	/// <summary>A POST_CREATE_REFERENCE performer.</summary>
	public partial interface IPostReferenceCreateStep
	{
		void AfterCreate(Reference parent, Reference child, ReferenceCollection refCollection);
	}

	/// <summary>A REF_COLLECTION performer: keeps a diagram's derived data in step when it is opened and after changes.</summary>
	public partial interface IRefCollectionStep
	{
		bool AfterOpen(ReferenceCollection refCollection);
		bool AfterChange(ReferenceCollection refCollection, ElementDelta delta);
	}

	/// <summary>Looks performers up in the model providers of the loaded modules, first registered first.</summary>
	public partial class PerformerRegistry
	{
		/// <summary>Every performer registered for the category and keys, first registered first.</summary>
		public static IList FindAll(PerformerCategory category, params object[] keys)
		{
			return FindAll(category, keys, null);
		}

		private static IList FindAll(PerformerCategory category, object[] keys, IList specificity)
		{
			ArrayList all = new ArrayList();
			foreach (Elrevia.Together.OpenAPI3.ModuleManager.Basics.ModelExtensionProvider provider in Elrevia.Together.OpenAPI3.ModuleManager.ModuleManagerAccess.Manager.GetExtensionProviders("Module.ExtType.Model"))
				provider.FindAll(category, keys, all, specificity);
			return all;
		}

		/// <summary>
		/// The performer of the kind the caller works with registered for the most of the keys (one
		/// registered for a property before one for any property of the kind); the first registered
		/// of those.
		/// </summary>
		public static T Find<T>(PerformerCategory category, params object[] keys) where T : class
		{
			ArrayList specificity = new ArrayList();
			IList all = FindAll(category, keys, specificity);
			T found = null;
			int best = -1;
			for (int i = 0; i < all.Count; i++)
				if (all[i] is T && (int)specificity[i] > best)
				{
					found = (T)all[i];
					best = (int)specificity[i];
				}
			return found;
		}

		/// <summary>The element and key a performer is working on: the model answers them plainly meanwhile.</summary>
		[System.ThreadStatic] private static ArrayList s_busy;

		internal static bool Busy(object element, string key)
		{
			if (s_busy != null)
				foreach (object[] item in s_busy)
					if (item[0] == element && item[1] as string == key)
						return true;
			return false;
		}

		internal static bool Enter(object element, string key)
		{
			if (Busy(element, key))
				return false;
			if (s_busy == null)
				s_busy = new ArrayList();
			s_busy.Add(new object[] { element, key });
			return true;
		}

		internal static void Leave() { s_busy.RemoveAt(s_busy.Count - 1); }

		/// <summary>The keys of a PROPERTY lookup: the property, the element's kind, its parent's kind, its language.</summary>
		internal static object[] PropertyKeys(Element element, string key)
		{
			Entity parent = element.getParent();
			return new object[] { key, element.getUniqueName_Metaclass(), parent == null ? null : parent.getUniqueName_Metaclass(), element.Language };
		}
	}
}

namespace Elrevia.Together.OpenAPI3.ModuleManager.Basics
{
	public partial class ModelExtensionProvider
	{
		/// <summary>The performers registered for the category and keys; with each, into specificity, how many keys it was registered for.</summary>
		internal void FindAll(Elrevia.Together.OpenAPI3.Model.Extension.Performers.PerformerCategory category, object[] keys, IList into, IList specificity)
		{
			foreach (object[] entry in m_entries)
			{
				object[] registered = (object[])entry[1];
				if (!category.Equals(entry[0]) || registered.Length > keys.Length)
					continue;
				bool match = true;
				int given = 0;
				for (int i = 0; i < registered.Length && match; i++)
				{
					match = registered[i] == null || registered[i].Equals(keys[i]);
					given += registered[i] == null ? 0 : 1;
				}
				if (!match)
					continue;
				into.Add(entry[2]);
				if (specificity != null)
					specificity.Add(given);
			}
		}
	}
}

namespace Elrevia.Together.ModelBasics.DesignPerformers
{
	using Elrevia.Together.OpenAPI3.Model.Extension.Performers;

	public partial class PropertyRules : IPropertyRules
	{
		public string ReadValue(Element element, string key) { return GetValue(element, key); }
		public bool CanChange(Element element, string key, string value) { return CanSet(element, key, value); }
	}

	public partial class DMDeletePerformer : IDeleteStep
	{
		public bool PerformDelete(Entity entity) { return Delete(entity); }
	}
}

namespace Elrevia.Together.ModelPerformers.Properties
{
	using Elrevia.Together.OpenAPI3.Model.Extension.Performers;

	public partial class SciPropertyPerformer : IPropertyRules
	{
		/// <summary>The model's documentation ("$documentation") is what the performer reads as the doc comment ("docComment").</summary>
		public string ReadValue(Element element, string key) { return GetValue(element, key == "$documentation" ? "docComment" : key); }
		public bool CanChange(Element element, string key, string value) { return CanSetValue(element, key, value); }
	}
}

namespace Elrevia.Together.ModelBasics.BasicPerformers
{
	using Elrevia.Together.OpenAPI3.Model.Extension.Performers;

	public partial class BasicPreDeletePerformer : IPreDeleteStep
	{
		public void BeforeDelete(Entity entity) { PreDelete(entity); }
	}

	public partial class BasicPostDeletePerformer : IPostDeleteStep
	{
		public void AfterDelete(Entity entity) { PostDelete(entity); }
	}

	public partial class BasicPostPropertyPerformer : IPostPropertyStep
	{
		public void AfterSet(Element element, string key, string newValue, string oldValue) { PostSetValue(element, key, newValue, oldValue); }
	}

	public partial class BasicPostCreatePerformer : IPostCreateStep
	{
		public void AfterCreate(Entity parent, Entity child) { PostCreate(parent, child); }
	}
}

namespace Elrevia.Together.OpenAPI3.Model.Elements
{
	using Elrevia.Together.OpenAPI3.Model.Extension.Performers;

	public partial class ModelAccess
	{
		/// <summary>The CREATE performers for the new element's kind, its parent's kind and language that act once it is made; then it is written into the sources.</summary>
		internal void AfterCreate(Entity parent, Entity child)
		{
			if (child == null)
				return;
			foreach (object performer in PerformerRegistry.FindAll(PerformerCategory.CREATE, child.getUniqueName_Metaclass(), parent.getUniqueName_Metaclass(), null, null, child.Language))
				if (performer is IPostCreateStep)
					((IPostCreateStep)performer).AfterCreate(parent, child);
			if (!child.isDeleted())
				Elrevia.Together.ModelPerformers.Create.SciCreateNodePerformer.WriteSource(parent, child);
		}
	}
}
