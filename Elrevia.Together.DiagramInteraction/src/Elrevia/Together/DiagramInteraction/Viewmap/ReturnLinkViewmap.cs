/*
 * Configures return-message links: each one is drawn as a dashed line with a pointer arrow, and
 * the entity's "Return" value is attached as an editable label at index 0. The base LinkViewmap
 * builds the shape and calls updateCustomProperties.
 */
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;

using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Utils;

using Elrevia.Together.DiagramBasics.InplaceEditor;
using Elrevia.Together.DiagramBasics.Viewmap;

namespace Elrevia.Together.DiagramInteraction.Viewmap
{
	public class ReturnLinkViewmap : LinkViewmap
	{
    #region construction

		public ReturnLinkViewmap()
		{}

    #endregion

    #region overriden methods

    protected override void updateCustomProperties(IElementShape shape, IDiagramElement diagel)
    {
      //set link line style & end decoration
      shape.setPropertyValue( "linkprops_linestyle", "linestyle_dashed" );
      shape.setPropertyValue( "linkprops_end_arrow", "pointer_arrow" );
      updateReturnLinkProperties(diagel, shape as ILinkShape);
    }

    #endregion

    #region inner update jobs
    
    /**
     * update properties for return link 
     */
    private void updateReturnLinkProperties(IDiagramElement diagel, ILinkShape shape)
    {
      string returnValue = (diagel as IDiagramElement).getEntityProperty("Return");
      // The "Return" label gets its own PropertyShapeInplace, so editing it writes back to the
      // "Return" property.
      shape.attachLabel("Return", returnValue, 0, new PropertyShapeInplace("Return"));
    }

    #endregion
  }
}
