/*
 * Draws an activation bar as a narrow node of fixed painted width. Its size is clamped between a
 * minimum of 15x25 and a maximum of 500x90000. The user gets only top and bottom resize handles,
 * and moving children shifts them horizontally only. The "@url" and "InvisiblePredecessor"
 * properties set public flags, which the nested ActivationGeomFigure reads when it paints the
 * border.
 */
using System;
using System.Collections;
using System.Drawing;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.DiagramBasics.Shapes.Common;
using Elrevia.Together.DiagramBasics.Shapes.Handle;
using Elrevia.Together.DiagramBasics.Shapes.Node;
using Elrevia.Together.DiagramBasics.Shapes.Node.Figure;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.DiagramInteraction.Shapes
{
	public class ActivationShape: TopShape
	{
		/// <summary>
		/// Every paint method uses minWidth as the drawn width, whatever bounds.Width is.
		/// </summary>
		public const int minWidth = 15;
        public const int minHeight = 25;

		private IList outerHandles;
		/// <summary>
		/// Set through setPropertyValue and read by paintBorder to draw an extra inner line.
		/// </summary>
		public bool invisiblePredecessor = false;
		public bool hyperlinked = false;
		
		/// <summary>
		/// Shared with the bottom resize handle and moved on each getOuterHandles call, so the
		/// handle follows the current height.
		/// </summary>
		private AbsoluteLocator highestY =  new AbsoluteLocator(PointF.Empty);

		public ActivationShape()
		{
			InitialContentSize = Size.Empty;
			LayoutManager = new ISLayout(false);
			GeomFigure = new ActivationGeomFigure(this);
			 
			Insets = new Elrevia.Together.OpenAPI3.Diagram.Shape.Insets(0,0,0,0);
			setMinimumSize(new Size(minWidth, minHeight));
			// Limits the node to at most 500 wide and 90000 high.
			setMaximumSize(new Size(500, 90000));
			
			registerElementContainer(this);
		}

		/// <summary>
		/// Suppresses resizing in pop-up menu.
		/// </summary>
		public override bool UserSize
		{
			// The getter always reports true and the setter ignores its value.
			get { return true; }
			set {}
		}

		/// <summary>
		/// Suppresses setting node to preferred size.
		/// </summary>
		public override void setToPreferredSize()
		{
		}

		/// <summary>
		/// Returns the list of shape handles. 
		/// </summary>
		public override IList getOuterHandles() 
		{
			// The locator is updated before the cache check, so a cached handle list still sees
			// the new height; for a height of 120 the point becomes (7.5, 120).
			highestY.setPoint(new PointF(minWidth/2.0f, this.Size.Height));
			if (outerHandles == null)
			{
				outerHandles = new ArrayList();							
				// The top handle stays fixed at (7.5, 0), the centre of the 15-wide bar.
				outerHandles.Add(new NResizeHandle(this, new AbsoluteLocator(new PointF(minWidth/2.0f,0))));
				outerHandles.Add(new SResizeHandle(this, highestY));
			}
			
			return outerHandles;
		}
		
		
		public override Size getPreferredSize(int width)
		{
			Size size = base.getPreferredSize(width);
			// An empty base size falls back to the 15x25 minimum.
			if (size.IsEmpty)
			{
				size = new Size(minWidth, minHeight);
			}
			return size;
		}

		protected override void childrenMoveBy(Point offset)
		{
			// The vertical part of the offset is dropped, so an offset of (10, 20) moves children
			// by (10, 0).
			base.childrenMoveBy(new Point(offset.X, 0));
		}

		 public override Rectangle ViewPort
		 {
		 	get
		 	{
		 		// The viewport is 10 larger than the shape in each dimension; a 15x100 shape at
		 		// (50, 60) gives (50, 60, 25, 110).
		 		return new Rectangle(this.Location.X, this.Location.Y, this.Size.Width + 10, this.Size.Height + 10);
		 	}
		 }

		 private bool branched=false;

		 public bool Branched
		 {
		 	get
		 	{
		 		return branched;
		 	}
		 	set
		 	{
		 		branched = value;
		 		// Unlike ToTheLeftOfBranchAnchor, setting this flag raises a change notification.
		 		changed(32);
		 	}
		 }
		 
		 private bool toTheLeftOfBranchAnchor = false;
		 
		 public bool ToTheLeftOfBranchAnchor
		 {
		 	get
		 	{
		 		return toTheLeftOfBranchAnchor;
		 	}
		 	set
		 	{
		 		toTheLeftOfBranchAnchor = value;
		 	}
		 }
				 
		 public  const string INVISIBLE_PREDECESSOR = "InvisiblePredecessor";
		
		 public override bool setPropertyValue(string propertyName, string propertyValue)
		 {
   			 if ("@url".Equals(propertyName))
   			 {
		   		// Any non-null value, even an empty string, marks the shape hyperlinked, and only
		   		// null clears it. Neither special property is passed to the base class.
		   		hyperlinked = !(propertyValue == null);
		   		return true;
		 	 } 
   			 else if (INVISIBLE_PREDECESSOR.Equals(propertyName)) 
   			 {
   				// The comparison is ordinal against "True", so "true" in lower case leaves the
   				// flag false.
   				invisiblePredecessor = bool.TrueString.Equals(propertyValue);
   				return true;
   			 } 
   			 else 
   			 {
   				return base.setPropertyValue(propertyName, propertyValue); 
   			 }
		} 		
		 
        public class ActivationGeomFigure : AbstractFigure 
        {
            private ActivationShape spec = null;

            public ActivationGeomFigure(ActivationShape owner) 
            {
                spec = owner;
            }

            public override void paintShadow(IDiagramGraphics g,
                                             System.Drawing.Rectangle bounds,
                                             IShapeStyle style) 
            {
                // The shadow is offset by ShadowDistance along both axes.
                int dist = style.ShadowDistance;
                System.Drawing.Color color = style.ShadowColor;
                g.FillRectangle(new System.Drawing.SolidBrush(color), 
					                                 			bounds.X + dist, 
			                                       			bounds.Y + dist,
			                                       			minWidth, 
			                                       			bounds.Height);
            }

            public override void paintBackground(
                Elrevia.Together.OpenAPI3.Diagram.IDiagramGraphics g,
                System.Drawing.Rectangle bounds,
                Elrevia.Together.OpenAPI3.Diagram.Shape.IShapeStyle style,
                bool selected) 
            {
                System.Drawing.Color c = selected ? style.SelectionBackgroundColor
                                                  : style.BackgroundColor;
                g.FillRectangle(new System.Drawing.SolidBrush(c), 
					                                 bounds.X, 
			                                       bounds.Y, 
			                                       minWidth, 
			                                       bounds.Height);
            }

            public override void paintBorder(IDiagramGraphics g,
                                             System.Drawing.Rectangle bounds,
                                             IShapeStyle style) 
            {
				// The border is blue when the shape is hyperlinked.
				Color color = spec.hyperlinked ? Color.Blue : style.ForegroundColor;
                g.DrawRectangle(new System.Drawing.Pen(color), 
					                                			bounds.X,
						                                		bounds.Y,
						                                		minWidth,
						                                        bounds.Height);
				
				// The extra line runs one pixel inside the left edge from top to bottom.
				if (spec.invisiblePredecessor) {
				           	g.DrawLine(new System.Drawing.Pen(color), bounds.X + 1, bounds.Y, bounds.X + 1,
				           										bounds.Bottom);
				}										
            }
            
            public override System.Drawing.Point getConnectionPoint(
                System.Drawing.Point fromPoint,
                System.Drawing.Rectangle displayBox) 
            {
                // The connection point is the point the link comes from, so links are not snapped
                // onto the bar's outline.
                return fromPoint;
            }
        } //end inner class ActivationGeomFigure 		 		
	}
}
