// Stands in for the platform's diagram-layout hooks: a diagram kind (and view type) may register a
// layout factory; the diagram manager asks it for a layout of such a diagram when it opens or
// updates it, and has the diagram laid out in full.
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
