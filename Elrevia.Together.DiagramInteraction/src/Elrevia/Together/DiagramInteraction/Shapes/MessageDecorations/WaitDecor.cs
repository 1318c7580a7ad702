/*
 * Draws a hook-shaped decoration made of two strokes, from p1 to p3 and from p3 to p4. Direction
 * comes from the p1-to-p2 vector. p3 lies 8 away at a right angle to Direction, and p4 lies 20
 * away at Direction plus atan(0.4). getBounds repeats that point calculation, so bounds can be
 * computed without painting first.
 */
using System;
using System.Drawing;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.DiagramBasics.Shapes.Link;
using Elrevia.Together.DiagramBasics.Util;
using System.Collections;

namespace Elrevia.Together.DiagramInteraction.Shapes.MessageDecorations
{
	
	public class WaitDecor: ArrowDecor
	{
		private Point p3, p4;
		
		private double r1 = Math.PI / 2;
		private double r2 = Math.Atan(0.4);
		
		public WaitDecor() : base(0.25, 14, 1)
		{
		}

		protected override void calcGeometry(Point p1, Point p2)
		{
			Direction = Math.PI / 2 - Math.Atan2(p2.X - p1.X, p1.Y - p2.Y);
			p3 = getPointRelative(p1, 8, Direction + r1);
			p4 = getPointRelative(p1, 20, Direction + r2);
			// The base geometry is computed for the segment from p4 to p3, not for the link's own
			// endpoints.
			base.calcGeometry(p4, p3);
		}

		public override void paint(Elrevia.Together.OpenAPI3.Diagram.IDiagramGraphics g, 
		                           Point p1, Point p2, Color foreground)
		{
			base.paint(g, p1, p2, foreground);
			g.DrawLine(Pen, p1.X, p1.Y, p3.X, p3.Y);
	        g.DrawLine(Pen, p3.X, p3.Y, p4.X, p4.Y);	        
		}

		public override Rectangle getBounds(Point p1, Point p2)
		{
			Direction = Math.PI / 2 - Math.Atan2(p2.X - p1.X, p1.Y - p2.Y);
			p3 = getPointRelative(p1, 8, Direction + r1);
			p4 = getPointRelative(p1, 20, Direction + r2);
			// The angle passed to Outline uses the same formula as Direction, but applied from p4
			// toward p3. p4 and p3 are then added so the bounds cover the hook's corners.
			IList pnts = Outline(p4, Math.PI / 2 - Math.Atan2(p3.X - p4.X, p4.Y - p3.Y));
			pnts.Add(p4);
			pnts.Add(p3);
			return Geom.Bounds(pnts);
		}
	}	
}
