/*
 * Maps an Extension Point to a shape inside the use case compartment and updates only its $name.
 */
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.DiagramBasics.Viewmap;
using Elrevia.Together.DiagramUseCase.Shapes;

namespace Elrevia.Together.DiagramUseCase.Viewmap{
	public class ExtensionPointViewmap : MutableNodeViewmap{
		public ExtensionPointViewmap(){
		}

		protected override void updateInnerProperties(IElementNodeShape shape,IDiagramElement diagel){
			shape.setPropertyValue("$name",diagel.getEntityProperty("$name"));
		}
	}
}
