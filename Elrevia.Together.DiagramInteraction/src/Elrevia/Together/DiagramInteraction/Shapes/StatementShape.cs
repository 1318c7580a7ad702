/*
 * Draws an activation bar with the statement expression as text to its right. setPropertyValue
 * sets and sizes the text, the Location setter places it, and painting, hit testing and the
 * preferred width all include it.
 */
using System;
using System.Drawing;

using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.DiagramBasics.Shapes.Node;

namespace Elrevia.Together.DiagramInteraction.Shapes
{
    /// <summary>
    /// Статемент. Наследует ActivationShape и рисует рядом с собой
    /// текст выражения статемента.
    /// </summary>
    public class StatementShape : ActivationShape
    {
        // Минимальная ширина
        public const int minWidth = 15;
        // Минимальная высота
        public const int minHeight = 25;

        private TextShape myStatementShape;
        /// <summary>
        /// The horizontal gap between the bar and the text, and the depth below the top at which
        /// the text's bottom edge sits.
        /// </summary>
        private Size textInset = new Size(5, 15);

        public StatementShape()
        {
            myStatementShape = new TextShape();
            myStatementShape.Style.setDefaultStyle(this.Style, true);
        }
                        
        #region Public properties
        /// <summary>
        /// The union makes repainting cover the text that lies outside the bar.
        /// </summary>
        public override Rectangle PaintBox 
        {
			get 
			{
				return Rectangle.Union(base.PaintBox, myStatementShape.PaintBox);
			}
		}

		public override bool containsPoint(int x, int y) 
		{
			return base.containsPoint(x, y) || myStatementShape.containsPoint(x, y);
		}
		#endregion // Public properties

        #region Public methods
        public override Size getPreferredSize(int width) 
        {
            Size size = base.getPreferredSize(width);
            int prefWidth = minWidth;
            if(myStatementShape.Size.Width > 0)
            {
                // The width covers the bar, the gap and the text: text 40 wide gives 15 + 5 + 40 =
                // 60, and without text the width is 15.
                prefWidth += textInset.Width +
                    myStatementShape.Size.Width;
            }
            if(size.Width < prefWidth)
                size.Width = prefWidth;
            return size;
        }

        public override Point Location
        {
            set
            {
                base.Location = value;
                // Uses the text's current size, so a later text change moves the text only at the
                // next Location set. At Location (100,50) with text height 12, the text goes to
                // (120,53).
                myStatementShape.Location = new Point(value.X + minWidth + textInset.Width, 
                    value.Y + textInset.Height - myStatementShape.Size.Height);
            }
        }
        
        protected override void paintSelf(IDiagramGraphics g)
        {
            base.paintSelf(g);
            myStatementShape.paint(g);
        }
        
        public override bool setPropertyValue(string propertyName, string propertyValue) {
			if ("StatementExpression".Equals(propertyName)){
				// The text is resized only when the expression changes.
				if (myStatementShape.Text == null || !myStatementShape.Text.Equals(propertyValue)){
					myStatementShape.Text = propertyValue;
					myStatementShape.setToPreferredSize();
				}
				return true;
			}
            return base.setPropertyValue(propertyName, propertyValue);
        }
		#endregion // Public methods
    }
}
