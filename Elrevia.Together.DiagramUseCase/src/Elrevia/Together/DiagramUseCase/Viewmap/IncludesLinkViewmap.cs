/*
 * Draws include links as dashed lines with a pointer arrow at the end. Each update also attaches
 * two labels: an editable one in the middle taken from "@label", and a fixed caption above the
 * line read from the resource string "IncludesLinkViewmap".
 */
using Elrevia.Together.DiagramBasics.Viewmap;
using Elrevia.Together.DiagramBasics;
using Elrevia.Together.DiagramBasics.InplaceEditor;
using Elrevia.Together.OpenAPI3.Resources;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;

namespace Elrevia.Together.DiagramUseCase.Viewmap
{
    public class IncludesLinkViewmap : LinkViewmap
    {
        protected override void updateCustomProperties (IElementShape shape, IDiagramElement diagel)
        {
            // set includes link specific line style and arrow
            shape.setPropertyValue("linkprops_linestyle", "linestyle_dashed");
            shape.setPropertyValue("linkprops_end_arrow", "pointer_arrow");

            // show label and translated stereotype title
            updateLabels(diagel, shape as ILinkShape);
        }
        /**
        * updates labels
        * 
        * @param g diagram element
        * @param shape link shape
        */
        private void updateLabels(IDiagramElement g, ILinkShape shape)
        {
            string name = g.getEntityProperty("@label");
            // PropertyShapeInplace ties in-place editing of this label to "@label", so the edited
            // text is stored in that property.
            shape.attachLabel("@label", name, (int)LinkLabelPosition.CENTER, new PropertyShapeInplace("@label"));

            // The "INCLUDE" key keeps the caption separate from the "@label" label; its text comes
            // from the caller's resources and is not editable.
            shape.attachLabel(
                "INCLUDE",
                ResourcesAccess.ResManager.CallerResourceProvider().GetString("IncludesLinkViewmap"),
                (int)LinkLabelPosition.ABOVE);
        }
    }
}
