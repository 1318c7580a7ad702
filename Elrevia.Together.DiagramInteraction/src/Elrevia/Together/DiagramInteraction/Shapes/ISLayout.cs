/*
 * Lays out the activation shapes of a container. Each one keeps its own vertical position and
 * height, but is moved to an x offset from the content shape's left edge and given its preferred
 * width. computeX gives that offset: (width - 15) / 2 of the content width for objects, or 7
 * otherwise, with branched activations shifted a further preferDis pixels. The preferred size
 * widens the given width until the activations fit and sums their heights plus 20.
 */
using System.Drawing;
using Elrevia.Together.DiagramBasics.Shapes.Common;

namespace Elrevia.Together.DiagramInteraction.Shapes
{
	/// <summary>Layout manager for activation shapes.
	/// 
	/// Positions the activation shapes of a container horizontally relative to its
	/// content shape.
	/// 
	/// </summary>
	public class ISLayout : ILayoutManager
	{
		/// <summary>
		/// Create a layout for ObjectShape by default
		/// </summary>
		public ISLayout() : this(true)
		{
		}

		private bool forObject = true;
		/// <summary>
		/// Create a layout for ObjectShape or ClassifierRoleShape
		/// </summary>
		/// <param name="forObject"></param>
		public ISLayout(bool forObject) 
		{
			this.forObject = forObject;
		}

		public void addLayoutComponent(INodeShapeEx component, System.Object constraint)
		{
		}

		public void removeLayoutComponent(INodeShapeEx component)
		{
		}

		private int preferDis = 25;

		public Size getMinimumLayoutSize(IContainerNodeShape target, int width)
		{
			Size s = getPreferredLayoutSize(target, width);
			return new Size (s.Width + 3, s.Height);
		}

		public Size getMaximumLayoutSize(IContainerNodeShape target, int width)
		{
			return new Size(9000, 9000);
		}

		public Size getPreferredLayoutSize(IContainerNodeShape target, int width)
		{
			if (target.ShapeCount == 0)
			{
				return Size.Empty;
			}			

			Point p = target.ContentShape.Location;
			Size s = target.ContentShape.Size;
			int layoutWidth = width;
			int layoutHeight = 0;	
			foreach (ActivationShape shape in target.Shapes)
			{
				if (shape != null)
				{
					Size ps = shape.getPreferredSize();
					if (forObject)
					{
						// For objects the activation sits about the middle, so half the width must
						// cover it. For example, width 40 and preferred width 30 give 20 < 22.5,
						// so layoutWidth becomes (int)22.5 * 2 + 5 = 22 * 2 + 5 = 49.
						if (layoutWidth/2f < ps.Width - 7.5f)
						{
							layoutWidth = (int)(ps.Width - 7.5f) * 2 + 5;
						}
					}
					else
					{
						// Otherwise the width must reach the activation's right edge at its
						// computed offset.
						int x = computeX(s.Width, shape.Branched);
						if (layoutWidth < x + ps.Width)
						{
							layoutWidth = x + ps.Width;
						}
					}
					layoutHeight += ps.Height;
				}
			}
			return new Size(layoutWidth, layoutHeight + 20);		
		}

		/**
		* <p>Compute x offset.</p>
		*/
		private int computeX(int width, bool branched)
		{
			int x = 0;
			if (forObject)
			{
				x = (int)((width - 15)/2f);
			}
			else
			{
				x = 7;
			}
			
			if (!branched)
			{
				return x;
			}
			return x + preferDis;
		}

		public void layoutContainer(IContainerNodeShape target)
		{
			if (target.ShapeCount == 0)
			{
				return;
			}
			
			Point origin = target.ContentShape.Location;
			Size s = target.ContentShape.Size;
			foreach (ActivationShape shape in target.Shapes)
			{
				if (shape != null)
				{
					int w = shape.getPreferredSize().Width;
					int h = shape.Size.Height;
					Point p = shape.Location;
					int x = computeX(s.Width, shape.Branched);
					shape.Location = new Point(origin.X + x, p.Y);
					shape.Size = new Size(w, h);
				}
			}
		}
	}
}
