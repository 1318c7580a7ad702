/*
 * A node that shows a taller stacked content container through a window of its own height. Layout
 * sizes the content to the available width and reserves room for the ScrollHandle when the content
 * is taller than the shape. It then re-applies Offset, whose setter clamps the value and moves the
 * content up by it. scrollToShape centers a contained shape, and a child request of kind 1
 * triggers it.
 */
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Elrevia.Together.DiagramBasics.Shapes.Common;
using Elrevia.Together.DiagramBasics.Shapes.Styles;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Style;
using Elrevia.Together.OpenAPI3.Utils;

namespace Elrevia.Together.DiagramBasics.Shapes.Node
{
    public class ScrollableShape : ContainerNodeShape
    {
		private int offset = 0;
		private ScrollHandle scrollHandle = null;
		private bool scrollVisible = false;
	
		public ScrollableShape() : base()
		{
			ContentShape = new ContainerNodeShape();
			((IContainerNodeShape)ContentShape).LayoutManager = new StackLayout();
			// The content is the only child added here; the handle is not added but is reported
			// through getShapeInnerHandles.
			add(ContentShape);
			scrollHandle = new ScrollHandle(this);
		}
		
		public override Size getMinimumSize()
		{
			if(minimumSize.IsEmpty)
				return new Size(0,0);
			else
				return minimumSize;
		}
		
		public override Size getPreferredSize(int width)
		{
			if (preferredSize.IsEmpty)
			{
				Size size = ((INodeShapeEx)ContentShape).getPreferredSize(width);
				return size;
			}
			else
			{
				return preferredSize;
			} 
		}
		
		public override Size getMaximumSize()
		{
			if(maximumSize.IsEmpty)
				return new Size(MAX_SIZE_W, MAX_SIZE_H);
			else
				return maximumSize;
		}
		
		protected override IList getShapeInnerHandles()
		{
			IList handles = new ArrayList();
			handles.Add(scrollHandle);
			return handles;
		}

		public override Rectangle ViewPort
		{
			get
			{
				Rectangle vp;
				vp = base.ViewPort;
				// Narrowed so the scroll bar strip is not treated as visible content.
				if(this.ScrollVisible)
					vp.Size = new Size(vp.Width - ScrollHandle.SCROLL_BT_WIDTH, vp.Height);
				return vp;
			}
		}
		
		public bool ScrollVisible
		{
			get
			{
				// True only when the last layout found overflow and the shape is taller than 8 px.
				return ((scrollVisible == true) ? Size.Height > (8) : false);
			}
		}
		
		public override void layout()
		{
			scrollVisible = false;
			Insets insets = this.getInsets(this.Size, false);
			int width = Size.Width - insets.left-insets.right;
			// Measured at full width first; only an overflow costs the bar width. The height is
			// then measured again, because narrower content may wrap taller. Example: an 80 px
			// tall shape whose content wants 120 px gets a bar and loses 10 px of width.
			int height = ((INodeShapeEx)ContentShape).getPreferredSize(width).Height; 
			if(Size.Height < height)
			{
				width -= ScrollHandle.SCROLL_BT_WIDTH;
				height = ((INodeShapeEx)ContentShape).getPreferredSize(width).Height;
				scrollVisible = true;
			}
			else if(Size.Height > height)
				height = Size.Height;
			((INodeShape)ContentShape).Size = new Size(width, height);
			// Re-clamps the stored offset against the new sizes and repositions the content before
			// it lays out.
			Offset = offset;
			ContentShape.layout();
		}

		public virtual int Offset
		{
			get
			{
				return offset;
			}
			set
			{
				int offset = value;
				// Example: content 300 px tall in a 100 px shape allows 0 to 200, so 250 becomes
				// 200 and -5 becomes 0.
				if(offset < 0 || Size.Height >= ((INodeShape)ContentShape).Size.Height)
					offset = 0;
				else if(offset > (((INodeShape)ContentShape).Size.Height - Size.Height))
					offset = ((INodeShape)ContentShape).Size.Height - Size.Height;
				this.offset = offset;
				Insets insets = this.getInsets(this.Size, false);
				((INodeShape)ContentShape).Location = new Point(Location.X + insets.left, Location.Y - this.offset);
			}
		}
		
		public Rectangle ContentBox
		{
			get
			{
				return ((IShape)ContentShape).DisplayBox;
			}
		}
		
		public virtual void scrollToShape(IShape shape)
		{
			if( ContentShape.containsShape(shape) )
			{
				Rectangle r = shape.DisplayBox;
				Rectangle cr = ContentBox;
				Rectangle vp = ViewPort;
				// Puts the shape's middle at the view port's middle. Adding offset turns the
				// shape's on-screen Y back into a content position. For a 100 px view port at Y 0,
				// a 20 px shape at Y 250 and offset 0, this asks for 210, which the setter then
				// clamps.
				Offset = r.Y + r.Height/2 - vp.Y - vp.Height/2 + offset;
				updateVisibleBounds(DisplayBox);
			}
		}
	
		protected override void onChildShapeRequested( IShape shape, int request )
		{
			// Other request kinds are ignored here, not passed on.
			if( 1 == request )
			{
				resendRequest(shape, 1);
				scrollToShape(shape);
			}
		}

    }
}
