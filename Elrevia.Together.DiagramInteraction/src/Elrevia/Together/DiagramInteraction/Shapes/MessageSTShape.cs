/*
 * Draws a message arrow as a straight line from start to end, with a decoration chosen by the
 * synchronization id. Setting Syncronization replaces the decoration through getDecoration, and
 * setting Direction recalculates the endpoints. Both setters wrap the change in willChange and
 * changed(3). Size and painting both rely on getBounds, which unites the line's box with the
 * decoration's bounds and adds a 3-pixel margin.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Elrevia.Together.DiagramBasics;
using Elrevia.Together.DiagramBasics.Shapes;
using Elrevia.Together.DiagramBasics.Shapes.Node;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.ModelPerformers;
using Elrevia.Together.DiagramInteraction.Shapes.MessageDecorations;
using Elrevia.Together.DiagramInteraction.Shapes;

namespace Elrevia.Together.DiagramInteraction.Shapes
{
	/// <summary>MessageShape is a class that represents a type of message</summary>
	public partial class MessageSTShape : NodeShape
	{
		private string syncronization;
		private double direction = 0.0;
		private ILinkDecoration call_shape;
		private System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();

		float length = 25;

		Point start = Point.Empty;

		Point end = Point.Empty;
		
		/// <summary>
		/// This constructor creates a default message shape
		/// </summary>
		public MessageSTShape(string synchro)
		{
			this.Syncronization = synchro;
		}

		public string Syncronization
		{
			get{return syncronization;}
			set{
				willChange();
				syncronization = value;
				applyDecoration();
				changed(3);
			}
		}
		
		public double Direction
		{
			get{return direction;}
			set{
				willChange();
				direction = value;
				recalculateEndpoints();
				changed(3);
			}
		}
		
		public override Size getPreferredSize(int width)
		{
			// With no preferred size set, the size follows the current arrow geometry.
			if (preferredSize.IsEmpty)
			{
				return getBounds().Size;
			}
			return preferredSize;
		}
		
		private Rectangle getBounds()
		{
			Rectangle r = call_shape.getBounds(start, end);
			int x = (start.X <= end.X) ? start.X : end.X;
			int y = (start.Y <= end.Y) ? start.Y : end.Y;
			int x2 = (start.X >= end.X) ? start.X : end.X;
			int y2 = (start.Y >= end.Y) ? start.Y : end.Y;

			// x, y, x2 and y2 are the minimum and maximum coordinates of the two endpoints, so the
			// rectangle covers the line whichever way it points.
			Rectangle rect =  Rectangle.FromLTRB(x, y, x2, y2);
			Rectangle rr = Rectangle.Union(r, rect);
			rr.Inflate(3,3);
			return rr;
		}
		
		protected override void paintSelf(IDiagramGraphics g)
		{
			Color color = this.Style.ForegroundColor;
			Rectangle rect = getBounds();
			// Shifting the endpoints by Location minus the bounds' corner maps the bounds'
			// top-left onto the shape's Location. For example, bounds at (-3,-3) and Location
			// (100,50) offset both points by (103,53).
			int dx = Location.X - rect.X;
			int dy = Location.Y - rect.Y;
			Point s = start;
			Point e = end;
			s.Offset(dx, dy);
			e.Offset(dx, dy);
			using (Pen pen = new Pen(color))
			{
				g.DrawLine(pen, s.X, s.Y, e.X, e.Y);
			}
			call_shape.paint(g, s, e, color);
		}
		
		private void applyDecoration()
		{
			this.call_shape = getDecoration(syncronization);
		}
		
		public static ILinkDecoration getDecoration(string id)
		{
			ILinkDecoration shape = null;
			// Any other id, including null, leaves the result null.
			switch (id)
			{
				case "call":
					shape = new CallDecor();
					break;
				case "synchronous":
					shape = new SynchroDecor();
					break;
				case "asynchronous":
					shape = new AsynchroDecor();
					break;
				case "wait":
					shape = new WaitDecor();
					break;
				case "nowait":
					shape = new NowaitDecor();
					break;
			}
			return shape;
		}		

		private void timer_Tick(Object sender, EventArgs evt)
		{
			// Each tick advances Direction by 1.314, which recalculates the endpoints and raises a
			// change.
			Direction += 1.314;
		}
		
		private void startTimer()
		{
			timer.Tick += new EventHandler(timer_Tick);
			timer.Interval = 10; //milliseconds
			timer.Enabled = true;
		}
	}
}
