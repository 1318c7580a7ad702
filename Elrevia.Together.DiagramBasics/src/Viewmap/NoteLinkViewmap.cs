/*
 * Gives every note link the same look, setting the shape's line color to the name of dark violet
 * and its line style to dashed.
 */
using System.Drawing;

namespace Elrevia.Together.DiagramBasics.Viewmap
{
    public class NoteLinkViewmap : LinkViewmap
    {
        #region Constructor

        public NoteLinkViewmap()
            : base()
        {
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// The element is not read, so the look never varies.
        /// </summary>
        protected override void updateCustomProperties(Elrevia.Together.OpenAPI3.Diagram.Shape.IElementShape shape,
            Elrevia.Together.OpenAPI3.Diagram.Element.IDiagramElement diagel)
        {
            shape.setPropertyValue("linkprops_linecolor", Color.DarkViolet.Name);
            shape.setPropertyValue("linkprops_linestyle", "linestyle_dashed");
        }
        #endregion
    }
}
