using System;
using System.Drawing;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.DiagramBasics.Shapes.Link;

namespace Elrevia.Together.DiagramInteraction.Shapes.MessageDecorations
{
	
	public class NowaitDecor: ArrowDecor
	{
		/// <summary>
		/// The ellipse is never sized here, so it stays at the empty rectangle unless something
		/// else sets it.
		/// </summary>
		private RectangleF elps=new System.Drawing.RectangleF();
		private double direction = Math.Atan(0.35/2); //arctan(0.35/2)

		public NowaitDecor() : base(0.25, 14, 1)
		{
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
