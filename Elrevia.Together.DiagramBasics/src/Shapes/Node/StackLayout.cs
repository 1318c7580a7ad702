/*
 * Stacks a container's visible children from top to bottom, stretches each one to the content
 * width and separates neighbours by vgap pixels. The three size queries add up the child heights
 * plus the gaps between them and take the widest child. layoutContainer first measures the space
 * left after insets and gaps. It then gives each child its minimum, maximum, preferred or an
 * interpolated height, trying those cases in that order. Sum saturates additions that would
 * overflow, and hidden children are skipped everywhere and take no gap.
 */
using System;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.DiagramBasics.Shapes.Common;
using System.Drawing;

namespace Elrevia.Together.DiagramBasics.Shapes.Node
{
	public class StackLayout : ILayoutManager
	{
		/// <summary>
		/// Vertical gap between neighbouring visible children; the parameterless constructor uses
		/// 0.
		/// </summary>
		int vgap;
		public StackLayout() : this(0) {
		}
		public StackLayout(int vgap) {
			this.vgap = vgap;
		}
		public virtual void addLayoutComponent(INodeShapeEx component,object constraint){
		}
		public virtual void removeLayoutComponent(INodeShapeEx component){
		}

		/// <summary>
		/// Example: visible heights 10 and 20 with vgap 4 give 10+4+20+4 = 38, and removing the
		/// trailing gap leaves 34; with no visible child the result stays 0 by 0.
		/// </summary>
		public virtual Size getMinimumLayoutSize(IContainerNodeShape target,int width){
			bool first = false;
			Size dim = new Size(0, 0);
			foreach(INodeShapeEx child in target.Shapes){
				if(child.Visible){
					Size d = child.getMinimumSize(width);
					dim.Width = Math.Max(d.Width, dim.Width);
					dim.Height+=d.Height+vgap;
					first=true;
				}
			}
			if(first){
				dim.Height-=vgap;
			}
			return dim;
		}

		public virtual Size getMaximumLayoutSize(IContainerNodeShape target,int width){
			bool first = false;
			Size dim = new Size(0, 0);
			foreach(INodeShapeEx child in target.Shapes){
				if(child.Visible){
					Size d = child.getMaximumSize(width);
					dim.Width = Math.Max(d.Width, dim.Width);
					// Sum saturates very large maximum heights instead of letting them wrap
					// negative.
					dim.Height=Sum(dim.Height,d.Height,vgap);
					first=true;
				}
			}
			if(first){
				dim.Height-=vgap;
			} else {
				// With no visible child the stack reports the largest size, so the container may
				// grow without limit.
				return Shape.MAX_SIZE;
			}
			return dim;
		}

		public virtual Size getPreferredLayoutSize(IContainerNodeShape target,int width){
			bool first = false;
			Size dim = new Size(0, 0);
			foreach(INodeShapeEx child in target.Shapes){
				if(child.Visible){
					Size d = child.getPreferredSize(width);
					dim.Width = Math.Max(d.Width, dim.Width);
					dim.Height+=d.Height+vgap;
					first=true;
				}
			}
			if(first){
				dim.Height-=vgap;
			}
			return dim;
		}

		public virtual void layoutContainer(IContainerNodeShape target){
			if(target.ShapeCount==0){
				return;
			}
			// x, y and width describe the area inside the insets; bottom is the lowest y a child
			// may reach in the minimum case.
			Insets insets = target.getInsets(target.Size, false);
			int y = target.Location.Y + insets.top;
			int bottom = target.Location.Y + target.Size.Height - insets.bottom;
			int x = target.Location.X + insets.left;
			int width = target.Size.Width - insets.left - insets.right;
			// Gaps are counted over visible children only, once they are counted below.
			int common = target.Size.Height - insets.top - insets.bottom;


			int preferred = 0, minimum = 0, maximum = 0, visible = 0;
			foreach (INodeShapeEx child in target.Shapes) {
				if (child.Visible) {
					preferred = Sum(preferred, child.getPreferredSize(width).Height);
					minimum = Sum(minimum, child.getMinimumSize(width).Height);
					maximum = Sum(maximum, child.getMaximumSize(width).Height);
					visible++;
				}
			}
			if (visible > 0) {
				common -= (visible - 1) * vgap;
			}
			// Checks run from tightest to loosest: when even the minimum heights fill the space,
			// every child gets its minimum and the last ones are cut off at bottom.
			if(minimum >= common){
				//Will use minimum, but not more than rect
				foreach(INodeShapeEx child in target.Shapes){
					if(child.Visible){
						int childHeight = child.getMinimumSize(width).Height;
						if(y+childHeight>bottom){
							childHeight=bottom-y;
						}
						child.Location = new Point(x,y);
						child.Size = new Size(width,childHeight);
						y+=childHeight+vgap;
					}
				}
				return;
			}
			// All maximum heights fit, so each child takes its maximum and any leftover space
			// stays empty below the stack.
			if (maximum <= common) {
				//Will use maximum
				foreach (INodeShapeEx child in target.Shapes) {
					if (child.Visible) {
						int childHeight = child.getMaximumSize(width).Height;
						child.Location = new Point(x, y);
						child.Size = new Size(width, childHeight);
						y += childHeight + vgap;
					}
				}
				return;
			}
			if (preferred <= common) {
				//Will use preferred
				foreach (INodeShapeEx child in target.Shapes) {
					if (child.Visible) {
						// Capped by the maximum, so a preferred height above the maximum is not
						// used.
						int childHeight =Math.Min( child.getPreferredSize(width).Height, child.getMaximumSize(width).Height);
						child.Location = new Point(x, y);
						child.Size = new Size(width, childHeight);
						y += childHeight + vgap;
					}
				}
				return;
			}
			// Reached only when the preferred total exceeds the space while the minimum total is
			// below it, so v lies between 0 and 1. Example: common 45, minimum 20 and preferred 60
			// give v 0.625, and a child with min 10 and pref 30 gets 10 + (int)12.5 = 22.
			if (preferred >common) {
				double v = ((double)(common-minimum)) / ((double)(preferred - minimum));
				foreach (INodeShapeEx child in target.Shapes) {
					if (child.Visible) {
						int min = child.getMinimumSize(width).Height;
						int pref = child.getPreferredSize(width).Height;
						int val = min + (int)(v * (pref - min));
						child.Location = new Point(x, y);
						child.Size = new Size(width, val);
						y += val + vgap;
					}
				}
			}
		}
		/// <summary>
		/// Checked addition; on overflow it returns Shape.MAX_SIZE_W instead, so totals saturate
		/// rather than wrap.
		/// </summary>
		public int Sum(int a, int b, int c) {
			try {
				return checked(a + b + c);
			} catch (OverflowException) {
				return Shape.MAX_SIZE_W;
			}
		}
		public int Sum(int a, int b) {
			try {
				return checked(a + b);
			} catch (OverflowException) {
				return Shape.MAX_SIZE_W;
			}
		}
	}
}
