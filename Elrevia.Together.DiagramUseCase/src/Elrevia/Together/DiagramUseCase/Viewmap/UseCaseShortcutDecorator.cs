/*
 * Places the shortcut icon of a use case on the lower left of its ellipse outline. Both paint and
 * getBounds recompute the position from the current DisplayBox, so the reported bounds match where
 * the icon is drawn.
 */
using System.Drawing;
using Elrevia.Together.DiagramBasics.Shapes.Icons;
using Elrevia.Together.DiagramBasics.Viewmap.Decorator;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Shape;

namespace Elrevia.Together.DiagramUseCase.Viewmap
{
    public class UseCaseShortcutDecorator : ShortcutDecorator
    {
        public UseCaseShortcutDecorator()
        {
                DecorationIcon = new ShortcutIcon(4.0f, -8.0f, 9);
        }

        public override void paint(IShape shape, IDiagramGraphics g)
        {
            ((AbstractIcon) DecorationIcon).AbsLocation =  calcShortcutLocation(shape);
            ((AbstractIcon) DecorationIcon).paint(g, shape.DisplayBox);
        }

        public override Rectangle getBounds(IShape shape)
        {
            ((AbstractIcon) DecorationIcon).AbsLocation =  calcShortcutLocation(shape);
            Rectangle bounds = Rectangle.Round(((AbstractIcon) DecorationIcon).getBounds(shape.DisplayBox));
            return bounds;
        }

        /// <summary>
        /// For a DisplayBox with X=0, Y=0, Width=100 and Height=60, the radii are a=50 and b=30 and
        /// x=-40, giving y=sqrt(1-1600/2500)*30=18; the result is (10, 48-iconHeight/2).
        /// </summary>
        private PointF calcShortcutLocation(IShape g)
        {
            // compute position on the ellipse outline
            Rectangle boundary = g.DisplayBox;
            float Mid_XCOORD = boundary.Width/2.0f;
            float Mid_YCOORD = boundary.Height/2.0f;
            float xCoordinate = (-1*Mid_XCOORD)+ 10;
            // Uses the ellipse equation y=b*sqrt(1-x²/a²) with the positive root, which lies on
            // the lower half because screen Y grows downward.
            float yCoordinate = (float) System.Math.Sqrt(1-xCoordinate*xCoordinate/(Mid_XCOORD*Mid_XCOORD))*Mid_YCOORD;
            xCoordinate = xCoordinate + boundary.X + Mid_XCOORD;
            // Subtracting half the icon height centres the icon vertically on the outline point.
            yCoordinate = yCoordinate + boundary.Y + Mid_YCOORD - ((AbstractIcon) DecorationIcon).Size.Height/2.0f;
            return new PointF(xCoordinate, yCoordinate);
        }
    }
}
