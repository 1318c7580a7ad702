/*
 * Draws a Communicates Link and attaches five labels from entity properties: the label,
 * cardinality at both ends and role at both ends. Each label is placed at its own numbered
 * position and has its own in-place editor bound to the same property.
 */
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.DiagramBasics.Shapes;
using Elrevia.Together.DiagramBasics.Viewmap;
using Elrevia.Together.DiagramBasics.InplaceEditor;

namespace Elrevia.Together.DiagramUseCase.Viewmap{
	public class CommunicatesLinkViewmap : LinkViewmap{
		public CommunicatesLinkViewmap(){
		}

		protected override void updateCustomProperties(IElementShape shape ,IDiagramElement diagel){
			// The shape is handed on as an ILinkShape, which updateMyProperties uses to attach
			// labels.
			updateMyProperties(diagel , shape as ILinkShape);
		}

		private void updateMyProperties(IDiagramElement diagel,ILinkShape shape){
			string label=diagel.getEntityProperty("@label");
			shape.attachLabel("@label",label , 2 ,new PropertyShapeInplace("@label"));

			// Client-side values use positions 4 and 5, supplier-side 0 and 1, and the main label
			// 2, so each end keeps its cardinality and role together.
			string cc=diagel.getEntityProperty("@clientCardinality");
			shape.attachLabel("@clientCardinality",cc , 4,new PropertyShapeInplace("@clientCardinality"));
			string sc=diagel.getEntityProperty("@supplierCardinality");
			shape.attachLabel("@supplierCardinality",sc , 0,new PropertyShapeInplace("@supplierCardinality"));

			string cr=diagel.getEntityProperty("@clientRole");
			shape.attachLabel("@clientRole",cr, 5, new PropertyShapeInplace("@clientRole"));

			string sr=diagel.getEntityProperty("@supplierRole");
			shape.attachLabel("@supplierRole",sr, 1, new PropertyShapeInplace("@supplierRole"));	
		}
	}
}
