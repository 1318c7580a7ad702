/*
 * Draws a half arrowhead as a single stroke from p1, using its own Direction instead of the base
 * geometry. For example, p2 directly to the right of p1 gives a Direction of 0. The stroke then
 * ends OuterRadius away at Direction minus Angle.
 */
using System;
using System.Drawing;
using Elrevia.Together.DiagramBasics.Shapes.Link;
using Elrevia.Together.DiagramBasics.Util;
using Elrevia.Together.OpenAPI3.Diagram.Shape;

namespace Elrevia.Together.DiagramInteraction.Shapes.MessageDecorations
{
	public class AsynchroDecor: ArrowDecor
	{
		private Point p;
		public AsynchroDecor() : base(0.25, 14, 1)
		{
		}

		protected override void calcGeometry(Point p1, Point p2)
		{
			Direction = Math.PI / 2 - Math.Atan2(p2.X - p1.X, p1.Y - p2.Y);
			p = getPointRelative(p1, OuterRadius, Direction - Angle);
		}

		public override void paint(Elrevia.Together.OpenAPI3.Diagram.IDiagramGraphics g, 
		                           Point p1, Point p2, Color foreground)
		{
			calcGeometry(p1, p2);
			setColor(foreground);
			g.DrawLine(Pen, p1.X , p1.Y, p.X, p.Y);
		}		
	}
}
