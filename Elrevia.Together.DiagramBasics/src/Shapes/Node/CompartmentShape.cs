using System;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.DiagramBasics.Shapes.Node
{
	/// <summary>
	/// An expandable compartment of a node that holds the element shapes of one metaclass (for
	/// example "Operation"). Whether it is collapsed is read from the node's reference.
	/// </summary>
	public class CompartmentShape : ExpandableShape
	{
		private string metaclass;
		private Reference modelReference;

		public CompartmentShape(string metaclass) : this(metaclass, true)
		{
		}

		public CompartmentShape(string metaclass, bool mbAsLine) : base(mbAsLine)
		{
			this.metaclass = metaclass;
			LabelShape.Text = metaclass;
		}

		public string Metaclass
		{
			get { return metaclass; }
		}

		public Reference ModelReference
		{
			get { return modelReference; }
			set { modelReference = value; }
		}

		private string StateProperty
		{
			get { return "compartment." + metaclass + ".collapsed"; }
		}

		/// <summary>
		/// Collapses the compartment when its reference says so; otherwise it expands whenever it
		/// has content.
		/// </summary>
		public void ReloadState()
		{
			if (modelReference != null && bool.TrueString.Equals(modelReference.getPropertyValue(StateProperty)))
				collapse();
			else
				expand();
		}
	}
}
