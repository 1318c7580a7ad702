using System;
using System.Drawing;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.DiagramBasics.Shapes.Link;

namespace Elrevia.Together.DiagramInteraction.Shapes.MessageDecorations
{
	
	public class NowaitDecor: ArrowDecor
	{
		/// <summary>
		/// calcGeometry places it on the line behind the head: a circle 8 across from OuterRadius+1
		/// to OuterRadius+9.
		/// </summary>
		private RectangleF elps=new System.Drawing.RectangleF();
		private double direction = Math.Atan(0.35/2); //arctan(0.35/2)

		public NowaitDecor() : base(0.25, 14, 1)
		{
		}

		protected override void calcGeometry(Point p1, Point p2)
		{
			// The base call sets Direction, along which the circle's centre is placed.
			base.calcGeometry(p1, p2);
			Point c = getPointRelative(p1, OuterRadius + 5, Direction);
			elps = new RectangleF(c.X - 4, c.Y - 4, 8, 8);
		}

		public override void paint(Elrevia.Together.OpenAPI3.Diagram.IDiagramGraphics g, 
		                           Point p1, Point p2, Color foreground)
		{
			// The ellipse is drawn after the base arrow, on top of it.
			base.paint(g, p1, p2, foreground);
			g.DrawEllipse(Pen, elps);
		}		
	}
}
