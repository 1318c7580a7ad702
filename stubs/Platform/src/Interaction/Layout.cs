// Stands in for the platform's diagram-layout hooks: a diagram kind (and view type) may register a
// layout factory; the diagram service asks it for one layout per open diagram and calls it when an
// element is added to or reshaped on that diagram, and for a full re-layout.
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.OpenAPI3.Diagram
{
	public partial interface IDiagramLayoutFactory
	{
		IDiagramLayout createDiagramLayout(IDiagramService diagram);
	}

	public partial interface IDiagramLayout
	{
		void elementAdded(Reference element);
		void elementReshaped(Reference element);
		void layoutAll();
	}
}
