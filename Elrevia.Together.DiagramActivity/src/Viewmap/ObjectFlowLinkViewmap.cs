/*
 * Configures how an Object Flow link looks. It sets a dashed line and a pointer arrow at the end.
 * It then attaches the @label text, plus a stereotype label when the stereotype is not blank.
 */
using System;
using Elrevia.Together.DiagramBasics.Shapes;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.DiagramBasics.Shapes.Styles;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Diagram;
using System.Drawing.Drawing2D;
using Elrevia.Together.OpenAPI3.Model;
using Elrevia.Together.DiagramBasics.Viewmap;
using DashStyle=System.Drawing.Drawing2D.DashStyle;

namespace Elrevia.Together.DiagramActivity.Viewmap
{
  public class ObjectFlowLinkViewmap : Elrevia.Together.DiagramBasics.Viewmap.LinkViewmap
  {
    public ObjectFlowLinkViewmap() : base() { }

    protected override void updateCustomProperties(IElementShape shape, IDiagramElement diagel)
    {
      // These fixed values are set each time properties update, so user link styling is replaced
      // for Object Flow links.
      shape.setPropertyValue("linkprops_linestyle", "linestyle_dashed");
      shape.setPropertyValue("linkprops_end_arrow", "pointer_arrow");

      // The shape is expected to be an ILinkShape; for any other shape the cast yields null and
      // the label call below cannot run.
      UpdateActivityLink( diagel, shape as ILinkShape);
    }

    private void UpdateActivityLink(IDiagramElement diagel, ILinkShape linkShape)
    {
      string label = diagel.getEntityProperty("@label");
      // The label is attached even when it is null or empty; 3 is the label slot, with an inplace
      // editor bound to @label.
      linkShape.attachLabel("@label", label, 3, new Elrevia.Together.DiagramBasics.InplaceEditor.PropertyShapeInplace("@label"));

      string stereotype = diagel.getEntityProperty("@stereotype");
      // Null, empty or whitespace-only stereotypes, such as "  ", attach no stereotype label.
      if ( stereotype != null && stereotype.Trim().Length > 0 )  
      {
        AttachStereotypeLabel( stereotype , linkShape, 2 );
      }  
    }
  }
}
