/*
 * Node shape on a diagram that keeps its own location and size, clamps the size against optional
 * minimum and maximum limits, and hands drawing and connection points to a replaceable geometric
 * figure. Size and location changes call willChange before and changed after, raising RESIZED or
 * MOVED; setting the limits, the preferred size or the figure only calls changed. Painting draws
 * the figure, then the visible decorators, then the inner handles. Flag bits in the graphics Mode
 * decide whether selection is shown and whether handles appear.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;

using Elrevia.Together.DiagramBasics.Shapes.Common;
using Elrevia.Together.DiagramBasics.Shapes.Node.Figure;
using Elrevia.Together.DiagramBasics.Util;
using Elrevia.Together.DiagramBasics.Shapes.Styles;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Diagram;

namespace Elrevia.Together.DiagramBasics.Shapes.Node
{
	/// <summary>
	/// Summary description for NodeShape.
	/// </summary>
	public class NodeShape : Shape, INodeShapeEx
	{
		public NodeShape()
		{
			// Each new node starts with the inner-node style from the shared factory.
			Style = StyleFactory.Instance.createInnerNodeStyle();
		}
		#region INodeShapeEx members
		public override Rectangle DisplayBox
		{
			get 
			{
				return new Rectangle(Location, Size);
			}
		}

		public virtual Rectangle LinkAttachBox
		{
			get{return new Rectangle(Location, Size);}
		}

		public virtual Size Size
		{
			get { return size;	}
			set 
			{				
				// An equal value returns early, so no notification is sent.
				if(size.Equals(value))
					return;
				
				willChange();
				
				size = value;
				
				// An empty limit means no limit. The minimum is applied before the maximum, so
				// when they conflict the maximum wins: a minimum width of 50 and a maximum of 40
				// give width 40.
				if(!minimumSize.IsEmpty)
				{
					if(size.Width < minimumSize.Width)
						size.Width = minimumSize.Width;			
					if(size.Height < minimumSize.Height)
						size.Height = minimumSize.Height;			
				}

				if(!maximumSize.IsEmpty)
				{
					if(size.Width > maximumSize.Width)
						size.Width = maximumSize.Width;			
					if(size.Height > maximumSize.Height)
						size.Height = maximumSize.Height;			
				}
				
				changed(INotifiableShape.RESIZED);			
			}
		}

		public virtual Point Location
		{
			get { return position;}
			set 
			{
				if(position.Equals(value))
					return;
				
				willChange();
				
				position = value;
				// DisplayBox already holds the new position here, so the visible bounds follow the
				// move.
				updateVisibleBounds(DisplayBox);

				changed(INotifiableShape.MOVED);
			}
		}

		public virtual IList getInnerHandles()
		{
			return getShapeInnerHandles();
		}

		protected virtual IList getShapeInnerHandles()
		{
			return null;
		}
		#endregion
		public override void moveBy(Point offset)
		{
			if(offset.IsEmpty)
				return;

			willChange();
			
			// The field is offset directly rather than through Location, so the setter's equality
			// check is skipped, and afterSelfMove runs before MOVED is raised.
			position.Offset(offset.X, offset.Y);
			updateVisibleBounds(DisplayBox);			
			
			afterSelfMove(offset);

			changed(INotifiableShape.MOVED);
		}
		protected virtual void afterSelfMove(Point offset){}

		public bool UserLocation 
		{
			get {return userLocation; }
			set { userLocation = value; }
		}
		
		#region INodeShape members
		public virtual Size getMinimumSize()
		{
			return getMinimumSize(0);
		}

		public virtual Size getMinimumSize(int width)
		{
			if(minimumSize.IsEmpty)
				return new Size(0, 0);
			
			return minimumSize;
		}

		public virtual void setMinimumSize(Size size)
		{
			minimumSize = size;
			// This only stores the limit and raises RESIZED when the current size is below it. The
			// size itself is clamped only the next time Size is set.
			if(Size.Width < minimumSize.Width || Size.Height < minimumSize.Height)
				changed(INotifiableShape.RESIZED);
			
		}

		public virtual Size getPreferredSize()
		{
			return getPreferredSize(0);
		}

		public virtual Size getPreferredSize(int width)
		{
			// Without a preferred size, the current Size is returned, so setToPreferredSize then
			// leaves the size unchanged.
			if(preferredSize.IsEmpty)
				return Size;
			
			return preferredSize;
		}

		public virtual void setPreferredSize(Size size)
		{
			preferredSize = size;
			// No RESIZED is raised while UserSize is set.
			if(!UserSize)
				changed(INotifiableShape.RESIZED);
		}

		public virtual Size getMaximumSize()
		{
			return getMaximumSize(0);
		}

		public virtual Size getMaximumSize(int width)
		{
			// With no maximum set, the MAX_SIZE_W by MAX_SIZE_H defaults are returned.
			if(maximumSize.IsEmpty)
				return new Size(MAX_SIZE_W,MAX_SIZE_H);
			
			return maximumSize;
		}
	
		public virtual void setMaximumSize(Size size)
		{
			maximumSize = size;
			if(Size.Width > maximumSize.Width || Size.Height > maximumSize.Height)
				changed(INotifiableShape.RESIZED);
		}

		public virtual void setToPreferredSize()
		{
			Size = getPreferredSize();
		}
		#endregion
		#region AbstractShape members
		public override void paint(IDiagramGraphics g)
		{			
			paintSelf(g);		
			paintDecorators(g);
			// Inner handles are painted only when bit value 2 of Mode is clear.
			if((g.Mode & 2) == 0)
				paintInnerHandles(g);
		}

		protected virtual void paintDecorators(IDiagramGraphics g)
		{
			if(Decorators == null)
				return;
			IDictionaryEnumerator enumerator = Decorators.GetEnumerator();
			while(enumerator.MoveNext())
			{
				// Decorators maps each decorator to a boolean, and only entries whose value is
				// true are painted.
				bool toBeDisplayed = (bool)enumerator.Value;
				if(toBeDisplayed)
				{
					IShapeDecorator decor = enumerator.Key as IShapeDecorator;
					decor.paint(this,g);
				}
			}
		}
		protected override void paintSelf(IDiagramGraphics g)
		{
			if(!Transparent)
			{
				// Selection is shown only when bit value 1 of Mode is clear.
				bool bSelected = Selected && (g.Mode & 1) == 0;
				GeomFigure.paint(g, DisplayBox, Style, bSelected);
			}
			else 
				if(Style.NeedDrawBorder)
				{
					// A transparent node shows at most a faint dashed black frame with alpha 30,
					// and only when the style asks for a border.
					using(Pen pen = new Pen(Color.FromArgb(30, Color.Black)))
					{
						pen.DashStyle = DashStyle.Dash;
						g.DrawRectangle(pen, DisplayBox);
					}
				}
		}

		protected virtual void paintInnerHandles(IDiagramGraphics g)
		{
			IList handles = getShapeInnerHandles();
			if(handles != null)
			{
				for(int i=0; i < handles.Count; i++)
					((IHandle)handles[i]).paint(g);
			}
		}
		#endregion
		#region INotifiableShape members
		public override void paintHighlightBorder(IDiagramGraphics g, Rectangle bounds)
		{
			// The box is narrowed by the pen width minus one so the wider pen stays inside: with
			// the default width 2, 100 by 50 becomes 99 by 49.
			Rectangle b = new Rectangle(bounds.X, bounds.Y, bounds.Width-HIGHLIGHT_PEN_WIDTH+1, bounds.Height-HIGHLIGHT_PEN_WIDTH+1);
			geomFigure.paintHighlightBorder(g, b, myHighlightPen);
		}
		public override Rectangle getHighlightBounds(Rectangle bounds)
		{
			// With pen width 2 the offset is 4, so bounds (10,10,100,50) give (6,6,110,60).
			int off = 2+HIGHLIGHT_PEN_WIDTH;
			return new Rectangle(bounds.X-off, bounds.Y-off, bounds.Width+2*off+2, bounds.Height+2*off+2);
		}
		#endregion
		#region INode Shape members
		public virtual void updateVisibleBounds(Rectangle bounds)
		{
			// When called with DisplayBox, as in the setters, the intersection is DisplayBox
			// itself.
			VisibleBounds = Rectangle.Intersect(DisplayBox, bounds);
		}
		#endregion
		#region INodeShape members
		public override Point getConnectionPoint(Point fromPoint)
		{
			return geomFigure.getConnectionPoint(fromPoint, LinkAttachBox);
		}
		#endregion
		public bool PreferredSizeWasGiven { get { return !(preferredSize.IsEmpty);}}
		#region INodeShapeEx members
		public virtual IGeomFigure GeomFigure
		{
			get { return geomFigure;}
			set 
			{
				// Null and an equal figure are ignored, so STYLE_CHANGED fires only when the
				// figure is actually replaced.
				if(value != null && !value.Equals(geomFigure))
				{
					geomFigure = value;
					changed(INotifiableShape.STYLE_CHANGED);
				}				
			}
		}
		public virtual bool Transparent
		{
			get { return isTransparent;}			
			set { isTransparent = value;}
		}
		#endregion
		#region data
		protected Size minimumSize = Size.Empty;
		protected Size preferredSize = Size.Empty;
		protected Size maximumSize = Size.Empty;
		/// <summary>
		/// The pen width is read from HIGHLIGHT_PEN_WIDTH when each node is created, so a later
		/// change to the static does not affect existing pens.
		/// </summary>
		protected Pen myHighlightPen = new Pen(Color.FromArgb(0,61,170), (float)(NodeShape.HIGHLIGHT_PEN_WIDTH));
		private bool userLocation = false;
		private Size size = Size.Empty;
		private Point position = Point.Empty;
		/// <summary>
		/// The default figure is a rectangle with no border and no shadow, so only the background
		/// is filled.
		/// </summary>
		private IGeomFigure geomFigure = new RectangleFigure(false, false);
		protected static int HIGHLIGHT_PEN_WIDTH = 2;
		private bool isTransparent = false;
		#endregion
	}
}
