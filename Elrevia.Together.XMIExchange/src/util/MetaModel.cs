using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.XMIExchange.util
{
	/// <summary>
	/// The metamodel of a model: its metaclasses, as elements that a generalization can name.
	/// </summary>
	public class MetaModel
	{
		private Elrevia.Together.OpenAPI3.Model.Elements.Model myModel;

		public MetaModel(Elrevia.Together.OpenAPI3.Model.Elements.Model model)
		{
			myModel = model;
		}

		/// <summary>
		/// The metaclass element of that name; a model that keeps no metaclass elements has none.
		/// </summary>
		public virtual Entity getMetaclass(string name)
		{
			Entity found = myModel.findByQualifiedName(name);
			return found != null && "Metaclass".Equals(found.getUniqueName().getMetaclass()) ? found : null;
		}
	}
}
