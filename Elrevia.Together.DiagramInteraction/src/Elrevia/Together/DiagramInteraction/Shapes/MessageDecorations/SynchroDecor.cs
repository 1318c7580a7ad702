/*
 * Adds two crossing strokes behind the standard arrowhead. The base geometry and paint run first.
 * Each stroke joins a point OuterRadius+3 out on one side of Direction with a point OuterRadius+8
 * out on the other side, at angle offsets 0.2 and 0.17.
 */
using System.Drawing;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.DiagramBasics.Shapes.Link;

namespace Elrevia.Together.DiagramInteraction.Shapes.MessageDecorations
{
	public class SynchroDecor: ArrowDecor
	{
		private Point p1,p2,p3,p4;
		
		private double w=3;

		private double r=8;

		private double a1 = 0.2;

		private double a2 = 0.17;

		public SynchroDecor() : base(0.25, 14, 1)
		{
		}

		protected override void calcGeometry(Point p1, Point p2)
		{
			base.calcGeometry(p1, p2);
			// The fields share their names with the parameters, so the fields are set through
			// `this`, and all four points are measured from the parameter p1.
			this.p1=getPointRelative(p1, OuterRadius + w, Direction - a1);
			this.p2=getPointRelative(p1, OuterRadius + r, Direction - a2);
			p3=getPointRelative(p1, OuterRadius + w, Direction + a1);
			p4=getPointRelative(p1, OuterRadius + r, Direction + a2);
		}

		public override void paint(Elrevia.Together.OpenAPI3.Diagram.IDiagramGraphics g, 
		                           Point p1, Point p2, Color foreground)
		{
			base.paint(g, p1, p2, foreground);
			// Pairing p1 with p4 and p2 with p3 takes each stroke across Direction, which is what
			// makes the two strokes cross.
			g.DrawLine(Pen, this.p1.X, this.p1.Y, p4.X, p4.Y);
			g.DrawLine(Pen, this.p2.X, this.p2.Y, p3.X, p3.Y);
		}		
	}
}
