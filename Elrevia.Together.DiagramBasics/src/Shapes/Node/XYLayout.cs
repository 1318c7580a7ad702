/*
 * Leaves children where their own Location puts them and moves each one only as far as needed to
 * keep its paint box inside the container. A child at the empty point is first placed at the
 * content shape's location. The preferred size covers the content origin and every child's paint
 * box, the minimum is empty and the maximum is Shape.MAX_SIZE.
 */
using System;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.DiagramBasics.Shapes.Common;
using System.Drawing;

namespace Elrevia.Together.DiagramBasics.Shapes.Node
{
	public class XYLayout : ILayoutManager
	{
		public XYLayout() {
		}
		public void addLayoutComponent(INodeShapeEx component,object constraint){
		}
		public void removeLayoutComponent(INodeShapeEx component){
		}
		public Size getMinimumLayoutSize(IContainerNodeShape target,int width){
			return Size.Empty;
		}
		public Size getMaximumLayoutSize(IContainerNodeShape target,int width){
			return Shape.MAX_SIZE;
		}
		public Size getPreferredLayoutSize(IContainerNodeShape target,int width) {
			return GetContainerBound(target).Size;
		}

		public void layoutContainer(IContainerNodeShape target)
		{
			if(target.ShapeCount==0){
				return;
			}
			Point contentLocation = target.ContentShape.Location;
			foreach(INodeShapeEx comp in target.Shapes){
				if(comp!=null){
					if(comp.Location.IsEmpty){
						comp.Location = contentLocation;
					}
					Point loc = comp.Location;
					// The right and bottom clamps run first and the left and top clamps last, so a
					// child larger than the container is pinned at the container's location.
					if(comp.PaintBox.Right>target.DisplayBox.Right){
						loc.X=target.DisplayBox.Right-comp.PaintBox.Width;
					}
					if(comp.PaintBox.Bottom>target.DisplayBox.Bottom){
						loc.Y=target.DisplayBox.Bottom-comp.PaintBox.Height;
					}
					if (loc.X < target.Location.X) {
						loc.X = target.Location.X;
					}
					if (loc.Y < target.Location.Y) {
						loc.Y = target.Location.Y;
					}
					if (!comp.Location.Equals(loc)) {
						comp.Location = loc;
					}
				}
			}
		}

		private Rectangle GetContainerBound(IContainerNodeShape target) {
			Rectangle rect = new Rectangle(target.ContentShape.Location,Size.Empty);
			foreach(IShape child in target.Shapes){
				Rectangle cb = child.PaintBox;
				// Only the right and bottom edges grow. Example: content at (10,10) and a child
				// paint box from (20,30) to (70,70) give a 60 by 60 bound. Width and height are
				// then raised to at least the child's own size.
				rect = Rectangle.Union(rect,Rectangle.FromLTRB(rect.Left,rect.Top,Math.Max(rect.Left,cb.Right),Math.Max(rect.Top,cb.Bottom)));
				if(rect.Width<cb.Width) rect.Width=cb.Width;
				if(rect.Height<cb.Height) rect.Height=cb.Height;
			}
			return rect;
		}
	}
}
