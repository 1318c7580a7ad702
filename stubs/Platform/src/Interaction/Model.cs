// Stands in for platform model members the interaction diagrams (DiagramInteraction) call: lookups of the
// diagram and enclosing references of an element, elements by unique-name string through the
// model, the source element of any element, link templates, batches with loose arguments, and the
// property cache of an element (the in-memory model keeps none, so clearing leaves every value as
// it is).
using System.Collections;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.OpenAPI3.Model.Elements
{
	public partial interface Model
	{
		Element findElement(string id);
	}

	public partial class Element : Elrevia.Together.OpenAPI3.Model.Extension.Cache.PropertyCache
	{
		public void ClearPropertyCache(string propertyName) { }
		public void ClearPropertyCache(string propertyName, bool recursive) { }
	}
}

namespace Elrevia.Together.OpenAPI3.Model.Extension.Cache
{
	public partial interface PropertyCache
	{
		void ClearPropertyCache(string propertyName);
		void ClearPropertyCache(string propertyName, bool recursive);
	}
}

namespace Elrevia.Together.OpenAPI3.Model.Utils
{
	public partial class ModelSearchHelper
	{
		/// <summary>The diagram an element lies on: a reference's collection, else the nearest enclosing diagram.</summary>
		public static ReferenceCollection FindParentDiagram(Element element)
		{
			if (element is Reference)
				return FindParentDiagram((Reference)element);
			for (Element e = element == null ? null : element.getParent(); e != null; e = e.getParent())
				if (e is ReferenceCollection)
					return (ReferenceCollection)e;
			return null;
		}

		/// <summary>The nearest enclosing reference of the given kind on the same diagram, the reference itself included.</summary>
		public static Reference FindParentReferenceByMetaclass(Reference reference, string metaclass)
		{
			for (Reference r = reference; r != null; r = r.getParentReference())
				if (metaclass.Equals(r.getUniqueName().getMetaclass()))
					return r;
			return null;
		}
	}
}

namespace Elrevia.Together.OpenAPI3.Model.Utils
{
	public partial class TemplateHelper
	{
		public static Entity CreateTemplateForLink(Entity source, Entity destination)
		{
			Entity template = null;
			CreateTemplateForLink(ref template, source, destination);
			return template;
		}
	}
}

namespace Elrevia.Together.OpenAPI3.Model.Utils.Batch
{
	public partial class ModelTransactionHelper
	{
		public object ExecuteBatchProcess(ModelBatch batch, object first, params object[] rest)
		{
			object[] arguments = new object[rest.Length + 1];
			arguments[0] = first;
			rest.CopyTo(arguments, 1);
			return ExecuteBatchProcess(batch, arguments);
		}
	}
}

namespace Elrevia.Together.OpenAPI3.SCI
{
	public partial class SciHelper
	{
		public Elrevia.SCI.SciElement FindSciElement(Element element)
		{
			return FindSciElement(element as Entity);
		}
	}
}

namespace Elrevia.Together.OpenAPI3.Model.Utils.Enums
{
	public static partial class EnumerationConverter
	{
		public static Elrevia.Together.OpenAPI3.Model.Enums.EntityEnumeration CreateEntityEnumeration(IList entities)
		{
			return new ListEntityEnumeration(entities);
		}
	}
}
