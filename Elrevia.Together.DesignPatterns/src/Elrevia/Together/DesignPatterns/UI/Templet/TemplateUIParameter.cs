using System.Collections;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.DesignPatterns.UI.Templet
{
	/// <summary>
	/// A selected model element that becomes an input parameter of the templet being saved; the
	/// parameter is named after the element, and its default value is the element's name.
	/// </summary>
	internal class TemplateUIParameter
	{
		private Entity entity;
		private Reference reference;
		private string name;
		private bool useExistent;

		public TemplateUIParameter(Entity entity, Reference reference)
		{
			this.entity = entity;
			this.reference = reference;
			name = entity.getPropertyValue("$name");
			if (name == null || name.Length == 0)
			{
				name = entity.getUniqueName().getMetaclass();
			}
		}

		public Entity Entity { get { return entity; } }
		public Reference Reference { get { return reference; } }

		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		public string DisplayName { get { return name; } }
		public string Description { get { return entity.getUniqueName().getMetaclass() + " " + name; } }

		public string DefaultValue
		{
			get
			{
				string value = entity.getPropertyValue("$name");
				return value == null ? "" : value;
			}
		}

		public bool UseExistent
		{
			get { return useExistent; }
			set { useExistent = value; }
		}
	}

	/// <summary>
	/// The parameters the templet is built from, in the order the elements were selected.
	/// </summary>
	internal class TemplateParameterList
	{
		private ArrayList parameters;

		public TemplateParameterList(ArrayList parameters)
		{
			this.parameters = parameters;
		}

		public int Count()
		{
			return parameters.Count;
		}

		public TemplateUIParameter GetParameter(int index)
		{
			return parameters[index] as TemplateUIParameter;
		}
	}
}
