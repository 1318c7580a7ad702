/*
 * Scrolls a diagram view while the pointer stays near its edges. A Windows Forms timer runs only
 * while AutoScrollEnabled is true and fires every 50 ms. Each tick reads the client's last pointer
 * position and computes a step in unscaled diagram units. It then adds the zoom-scaled step to the
 * view's DiagramOffset and reports the point and the unscaled step back to the client through
 * OnScroll.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.DiagramBasics.Util;

namespace Elrevia.Together.DiagramBasics.Tool
{
    /// <summary>
    /// Represents an auto-scroller
    /// </summary>
    public class AutoScroller
    {
        private IAutoScrollClient scrollClient;
        private Timer scrollTimer;
        private bool scrollStatus = false;
        /// <summary>
        /// Width of the edge band; it is passed through ZoomHelper.unscale with the zoom factor
        /// before the pointer is compared against it.
        /// </summary>
        private static int SCROLL_OUT = 16;
        /// <summary>
        /// Largest step per tick, used in unscaled units without conversion.
        /// </summary>
        private static int SCROLL_OFFSET = 16;

        /// <summary>Initializes the AutoScroller.</summary>
        /// <param name="scrollClient">The scroll client</param>
        public AutoScroller(IAutoScrollClient scrollClient)
        {
            this.scrollClient = scrollClient;
            scrollTimer = new Timer();
            scrollTimer.Tick += new EventHandler(scrollTimer_Tick);
            scrollTimer.Interval = 50;
        }

        /// <summary>Get or sets whether the scroller is enabled or not.</summary>
        public bool AutoScrollEnabled
        {
            get { return scrollStatus; }
            set
            {
                scrollStatus = value;
                // Enabling or disabling the timer is the only way scrolling starts or stops.
                scrollTimer.Enabled = value;
            }
        }

        private void updateOffset(Point point)
        {
            Point scale;
            Point scroll = calculateScroll(point.X, point.Y);
            // With no step, neither the offset nor the client is touched.
            if (scroll == Point.Empty) return;
            scale = ZoomHelper.roundScale(scroll, DiagramView.ZoomFactor);
            Point offset = DiagramView.DiagramOffset;
            DiagramView.DiagramOffset = new Point(offset.X + scale.X, offset.Y + scale.Y);
            scrollClient.OnScroll(point, scroll);
        }

        private Point calculateScroll(int x, int y)
        {
            Point offset = Point.Empty;
            Point maximumOffset = ZoomHelper.unscale(DiagramView.MaximumOffset, DiagramView.ZoomFactor);
            Point minimumOffset = ZoomHelper.unscale(DiagramView.MinimumOffset, DiagramView.ZoomFactor);
            // When both limits are empty the view has no scroll range, so the step is zero.
            if (maximumOffset.IsEmpty && minimumOffset.IsEmpty) return offset;
            Point diagramOffset = ZoomHelper.unscale(DiagramView.DiagramOffset, DiagramView.ZoomFactor);
            Rectangle controlBounds = ZoomHelper.unscale(DiagramView.ControlVisibleBounds, DiagramView.ZoomFactor);
            int scrollScaledOut = ZoomHelper.unscale(SCROLL_OUT, DiagramView.ZoomFactor);
            int scrollOffset = SCROLL_OFFSET;
            // These are the room the X offset has to grow toward its maximum and to shrink toward
            // its minimum.
            int leftAccess = maximumOffset.X - diagramOffset.X;
            int rightAccess = diagramOffset.X - minimumOffset.X;
            // When the pointer is inside the band at the right edge and there is room, the step is
            // min(16, room). For example, maximum X 100 and offset 90 give room 10 and a step of
            // 10, while room 40 gives a step of 16. The right edge is tested first, so if both
            // bands contain the pointer the offset grows.
            if (leftAccess > 0 && x > controlBounds.Right + diagramOffset.X - scrollScaledOut)
            {
                if (leftAccess > scrollOffset)
                {
                    offset.X = scrollOffset;
                }
                else
                {
                    offset.X = leftAccess;
                }
            }
            else if (rightAccess > 0 && x < diagramOffset.X + scrollScaledOut)
            {
                if (rightAccess > scrollOffset)
                {
                    offset.X = -scrollOffset;
                }
                else
                {
                    offset.X = -rightAccess;
                }
            }
            // The vertical step is computed the same way and independently of the horizontal one,
            // so a pointer in a corner produces a diagonal step.
            int topAccess = maximumOffset.Y - diagramOffset.Y;
            int bottomAccess = diagramOffset.Y - minimumOffset.Y;
            if (topAccess > 0 && y > controlBounds.Bottom + diagramOffset.Y - scrollScaledOut)
            {
                if (topAccess > scrollOffset)
                {
                    offset.Y = scrollOffset;
                }
                else
                {
                    offset.Y = topAccess;
                }
            }
            else if (bottomAccess > 0 && y < diagramOffset.Y + scrollScaledOut)
            {
                if (bottomAccess > scrollOffset)
                {
                    offset.Y = -scrollOffset;
                }
                else
                {
                    offset.Y = -bottomAccess;
                }
            }
            return offset;
        }

        private void scrollTimer_Tick(object sender, EventArgs e)
        {
            lock (this)
            {
                // Uses the client's latest pointer position, so the view keeps scrolling while the
                // pointer is held still inside a band.
                updateOffset(LastPoint);
            }
        }

        private IDiagramView DiagramView
        {
            get { return scrollClient.DiagramView; }
        }

        protected Point LastPoint
        {
            get { return scrollClient.LastPoint; }
        }
    }
}
