/*
 * A vertical scroll bar handle drawn along the right edge of a ScrollableShape. Presses on the
 * arrows change the owner's Offset by a line, and presses on the track above or below the knob
 * change it by a block. Pressing the knob starts a drag that maps the pointer's Y to an offset,
 * and releasing refreshes the owner's visible bounds. Painting and input do nothing while the
 * owner's ScrollVisible is false. Paint calls calculateBounds before drawing the knob and arrows
 * from the button rectangles.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.DiagramBasics.Shapes.Handle;
using System.Drawing.Drawing2D;

namespace Elrevia.Together.DiagramBasics.Shapes.Node
{
    public partial class ScrollHandle : AbstractHandle
    {
		/// <summary>
		/// Steps are in content pixels; the owner's Offset setter clamps each result to the
		/// scrollable range.
		/// </summary>
		public const int SCROLL_BY_LINE = 10;
		public const int SCROLL_BY_BLOCK = 20;
		/// <summary>
		/// Stored in curAction while a knob drag runs; curAction is -1 when no drag is active.
		/// </summary>
		public static int KnobAction = 4;

		public const int SCROLL_BT_WIDTH = 10;
		public const int SCROLL_BT_HEIGHT = 10;
		protected const int Y_ARROW_MARGIN = 3;
		protected const int X_ARROW_MARGIN = 2;

		/// <summary>
		/// Distance from the knob's top to the press point, kept so the knob does not jump under
		/// the pointer while dragging.
		/// </summary>
		private int dragY = 0;
		private float coefficent = 0;
		
		protected Rectangle fDisplayBox;

		protected Rectangle upButton;
		protected Rectangle knobButton;
		protected Rectangle downButton;
		protected Rectangle aboveKnob;
		protected Rectangle belowKnob;
		
		protected int curAction = -1;
		
		public ScrollHandle (ScrollableShape owner) : base(owner)
		{
		}

		public override int Type
		{
			get
			{
				return 9;
			}
		}
        
		public override Point Location
		{
			get
			{
				Rectangle r = this.DisplayBox;
				// The handle's location is the middle of the bar strip.
				return new Point(r.Left+r.Width/2, r.Top+r.Height/2);
			}
		}
		
		public override void MouseDown(MouseEventArgs e)
		{
			base.MouseDown(e);
		   
			// A press on a hidden bar clears any drag state and is otherwise ignored.
			if (!SOwner.ScrollVisible)
			{
				curAction = -1;
				return;
			}
			// The tests run in order (arrows, knob, then track), so the first rectangle containing
			// the point wins.
			if(upButton.Contains(e.X, e.Y))
			{
				SOwner.Offset = SOwner.Offset - SCROLL_BY_LINE;
			}
			else if (downButton.Contains(e.X, e.Y))
			{
				SOwner.Offset = SOwner.Offset + SCROLL_BY_LINE;
			}
			else if(knobButton.Contains(e.X, e.Y))
			{
				curAction = KnobAction;
				dragY = e.Y - knobButton.Y;
			}
			else if(aboveKnob.Contains(e.X, e.Y))
			{
				SOwner.Offset = SOwner.Offset - SCROLL_BY_BLOCK;
			}
			else if(belowKnob.Contains(e.X, e.Y))
			{
				SOwner.Offset = SOwner.Offset + SCROLL_BY_BLOCK;
			}
		}
		
		public override void MouseDrag(MouseEventArgs evt)
		{
			if (SOwner.ScrollVisible)
			{
				if(curAction == KnobAction)
				{
					// The track starts below the up button; the knob's top position within it is
					// divided by coefficent to turn bar pixels into content pixels.
					int y = upButton.Y + upButton.Height;
					int deltaY = evt.Y - y - dragY;
					SOwner.Offset = (int)(deltaY/coefficent);
				}
			}
		}

		public override void MouseUp(MouseEventArgs evt)
		{
			base.MouseUp(evt);
			// Ending any press refreshes the owner's visible area and ends a drag.
			SOwner.updateVisibleBounds(SOwner.DisplayBox);
			curAction = -1;
		}

		public override Rectangle DisplayBox
		{
			get
			{
				// The strip is SCROLL_BT_WIDTH wide, sits at the right edge of the owner's box and
				// spans its full height.
				Rectangle r = Owner.DisplayBox;
				return new Rectangle(r.X+r.Width-SCROLL_BT_WIDTH, r.Y, SCROLL_BT_WIDTH, r.Height);
			}
		}

        public override void paint(IDiagramGraphics g)
        {
			if (SOwner.ScrollVisible)
			{
			    calculateBounds();
			    paintKnob(g);
			    paintUpButton(g);
			    paintDownButton(g);
			}
        }

        private void paintKnob(IDiagramGraphics g)
        {
		    using (SolidBrush brush = new SolidBrush(Color.LightBlue))
		    using (Pen pen = new Pen(Color.Black))
		    {
		        // The knob is narrowed by X_ARROW_MARGIN on both sides, so it sits inside the
		        // strip.
		        g.FillRectangle(brush, knobButton.X+X_ARROW_MARGIN, knobButton.Y, knobButton.Width-2*X_ARROW_MARGIN, knobButton.Height);
		        g.DrawRectangle(pen, knobButton.X+X_ARROW_MARGIN, knobButton.Y, knobButton.Width-2*X_ARROW_MARGIN, knobButton.Height);
		    }
        }

        private void paintUpButton(IDiagramGraphics g)
        {
            // The triangles are inset 1 px from the button box: the up arrow points to the top
            // middle, the down arrow to the bottom middle.
            Point[] up = new Point[]
            {
                new Point(upButton.Left + 1, upButton.Bottom - 1),
                new Point(upButton.Left + upButton.Width / 2, upButton.Top + 1),
                new Point(upButton.Right - 1, upButton.Bottom - 1)
            };
            paintArrow(g, up);
        }

        private void paintDownButton(IDiagramGraphics g)
        {
            Point[] down = new Point[]
            {
                new Point(downButton.Left + 1, downButton.Top + 1),
                new Point(downButton.Left + downButton.Width / 2, downButton.Bottom - 1),
                new Point(downButton.Right - 1, downButton.Top + 1)
            };
            paintArrow(g, down);
        }


        private void paintArrow(IDiagramGraphics g, Point[] arrow)
        {
            using (SolidBrush brush = new SolidBrush(Color.LightBlue))
            using (Pen pen = new Pen(Color.Black))
            {
                g.FillPolygon(brush, arrow);
                g.DrawPolygon(pen, arrow);
            }
        }
	
		public ScrollableShape SOwner
		{
			get
			{
				// The constructor takes a ScrollableShape as owner, which this cast relies on.
				return (ScrollableShape) Owner;
			}
		}
	}
}
