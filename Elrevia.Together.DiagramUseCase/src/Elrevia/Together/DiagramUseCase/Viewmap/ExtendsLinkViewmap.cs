/*
 * Draws an Extends Link as a dashed line with a pointer arrow at its end. It attaches three
 * labels: the editable user label, a fixed resource text, and the editable $condition value. The
 * property provider gives that condition its editor.
 */
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using static Elrevia.Together.OpenAPI3.Resources.ResourcesAccess;
using Elrevia.Together.DiagramBasics.Shapes;
using Elrevia.Together.DiagramBasics.InplaceEditor;
using Elrevia.Together.DiagramBasics.Viewmap;

namespace Elrevia.Together.DiagramUseCase.Viewmap {
        public class ExtendsLinkViewmap : LinkViewmap {
                 public ExtendsLinkViewmap () {
                 }

                 protected override void updateCustomProperties(IElementShape shape ,IDiagramElement diagel) {
			// The line style and arrow are set on every update, so the extends link always looks
			// the same whatever was set before.
			shape.setPropertyValue("linkprops_linestyle", "linestyle_dashed");
			shape.setPropertyValue("linkprops_end_arrow", "pointer_arrow");   
                 	updateMyProperties(diagel,shape as ILinkShape);            
                 }

		private void updateMyProperties(IDiagramElement diagel,ILinkShape shape){
			string label=diagel.getEntityProperty("@label");
			shape.attachLabel("@label",label , 3 ,new PropertyShapeInplace("@label"));
			// The EXTEND label is passed without an in-place editor, so it cannot be edited. Its
			// text comes from resources.
			shape.attachLabel("EXTEND",ResManager.CallerResourceProvider().GetString("ExtendsLinkViewmap") , 2);
			string condition=diagel.getEntityProperty("$condition");
			shape.attachLabel("$condition",condition , 5 ,new PropertyShapeInplace("$condition"));
		}
        }

}
