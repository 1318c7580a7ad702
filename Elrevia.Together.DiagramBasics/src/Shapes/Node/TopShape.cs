/*
 * A framed, stacked node that routes element shapes into content containers registered by
 * metaclass name, falling back to the container registered as "$default". Adding and removing go
 * through getElementShapeContainer and may show or hide containers marked AutoVisible. Counting,
 * lookup, enumeration and z-order changes walk every registered container. The shape also caches
 * its resize handles, widens its paint box by a margin, shadow and decorators, and handles color
 * properties. Its preferred size comes from the layout, clamped between minimum and maximum.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Elrevia.Together.DiagramBasics.Shapes.Common;
using Elrevia.Together.DiagramBasics.Shapes.Handle;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Utils;

namespace Elrevia.Together.DiagramBasics.Shapes.Node
{
	public class TopShape : ContainerNodeShape, IElementShapeContainer
	{
		private IList outerHandles = null;
		/// <summary>
		/// Created on first registration; while null, the container queries return null and the
		/// element counts return 0.
		/// </summary>
		private Hashtable containersMap = null;
		protected string DEFAULTCONTAINERMETACLASS = "$default";
		private Size initialContentSize;

		/// <summary>A framed box whose parts are stacked top to bottom, unless the shape chooses another figure or layout.</summary>
		public TopShape()
		{
			GeomFigure = new Elrevia.Together.DiagramBasics.Shapes.Node.Figure.RectangleFigure();
			LayoutManager = new StackLayout();
		}

		protected virtual void registerElementContainer(IContainerNodeShape container, String metaclass)
		{
			if (containersMap == null)
			{
				containersMap = new Hashtable();
			}
			// Registering again under the same metaclass replaces the earlier container.
			containersMap[metaclass] = container;
		}

		protected virtual void registerElementContainer(IContainerNodeShape container)
		{
			registerElementContainer(container, DEFAULTCONTAINERMETACLASS);
		}

		public virtual IContainerNodeShape getElementShapeContainer(String metaclass)
		{
			if (containersMap != null)
			{
				// A null or unknown metaclass falls back to the default entry, which is null if no
				// default was registered.
				if ((metaclass != null) && (containersMap.ContainsKey(metaclass)))
				{
					return containersMap[metaclass] as IContainerNodeShape;
				}
				else
				{
					return containersMap[DEFAULTCONTAINERMETACLASS] as IContainerNodeShape;
				}
			}
			else
			{
				return null;
			}
		}

		public virtual INodeShape getShapeContainer(String metaclass)
		{
			// Unlike getElementShapeContainer, this has no fallback: an unknown metaclass yields
			// null.
			if ((containersMap != null) && (metaclass != null))
			{
				return containersMap[metaclass] as INodeShape;
			}
			else
			{
				return null;
			}
		}

		public virtual ICollection getElementShapeContainers()
		{
			if (containersMap != null)
			{
				// Returns the map's live collection, not a copy. A container registered under two
				// names appears twice, so its shapes are counted and listed twice.
				return containersMap.Values;
			}
			else
			{
				return null;
			}
		}

		public virtual ICollection getElementContainersNames()
		{
			if (containersMap != null)
			{
				return containersMap.Keys;
			}
			else
			{
				return null;
			}
		}
		public override void willChange()
		{
			base.fireShapeWillChange(this, ShapeEventCategory);
		}

		public override IList getOuterHandles()
		{
			if (outerHandles == null)
			{
				// Built on first request and then reused.
				outerHandles = ResizeHandleKit.getHandles(this);
			}
			return outerHandles;
		}

		public override Rectangle PaintBox
		{
			get
			{
				// None of these modes is 0, so PaintBox and getBounds do not call each other
				// endlessly.
				Rectangle rect = Rectangle.Union(this.getBounds(3), this.getBounds(2));
				rect = Rectangle.Union(rect, this.getBounds(4));
				return rect;
			}
		}

		public override Rectangle getBounds(int mode)
		{
			Rectangle r = this.DisplayBox;
			// Any other mode returns the display box unchanged.
			switch (mode)
			{
				case 0:
					r = this.PaintBox;
					break;
				case 2:
					if (Style.NeedDropShadow)
					{
						// Example: a 100x50 box with a shadow distance of 4 grows to 105x55, to
						// the right and down only.
						int d = Style.ShadowDistance + 1;
						r.Size = new Size(r.Width + d, r.Height + d);
					}
					break;
				case 3:
					// Adds 3 px on every side, so 100x50 at (10,10) becomes 106x56 at (7,7).
					r.Inflate(3, 3);
					break;
				case 4:
					if (Decorators != null)
					{
						// Decorators maps each decorator to a visibility flag; hidden ones are
						// skipped, and each visible one adds its bounds plus 1 px.
						IDictionaryEnumerator enm = Decorators.GetEnumerator();
						while (enm.MoveNext())
						{
							bool visible = (bool)enm.Value;
							if (visible)
							{
								IShapeDecorator d = enm.Key as IShapeDecorator;
								Rectangle dr = d.getBounds(this);
								dr.Inflate(1, 1);
								r = Rectangle.Union(r, dr);
							}
						}
					}
					break;
			}
			return r;
		}

		public IElementShapeContainer ElementShapeContainer
		{
			get
			{
				return this;
			}
		}

		public virtual bool setPropertyValue(String propertyName, String propertyValue)
		{
			switch (propertyName)
			{
				case "background_color":
					// Null or empty values are ignored yet still reported as handled. The
					// selection color is set to the same value, so selecting keeps this color.
					if ((propertyValue != null) && (propertyValue.Length > 0))
					{
						Color c = ColorUtils.getColorFromString(propertyValue);
						this.Style.BackgroundColor = c;
						this.Style.SelectionBackgroundColor = c;
					}
					return true;
				case "foreground_color":
					if ((propertyValue != null) && (propertyValue.Length > 0))
					{
						Color c = ColorUtils.getColorFromString(propertyValue);
						this.Style.ForegroundColor = c;
						this.Style.SelectionForegroundColor = c;
					}
					return true;
			}
			// Unknown names return false, so a caller can tell the property was not consumed.
			return false;
		}

		public virtual void addElementShape(IElementShape shape, String metaclass)
		{
			IContainerNodeShape container = getElementShapeContainer(metaclass);
			if (container != null)
			{
				// Without a matching or default container, nothing happens.
				container.addToContent(shape);
                if (container.AutoVisible)
                {
                    container.Visible = true;
                }
			}
		}

		public virtual void removeElementShape(IElementShape shape, String metaclass)
		{
			IContainerNodeShape container = getElementShapeContainer(metaclass);
			if (container != null)
			{
				container.removeFromContent(shape);
                // Hides an auto-visible container once its last shape is gone, mirroring the show
                // step in addElementShape.
                if (container.AutoVisible && (container.ContentShape.ShapeCount == 0))
				{
					container.Visible = false;
				}
			}
		}

		public bool containsElementShape(IElementShape shape)
		{
			ICollection containers = getElementShapeContainers();
			if (containers != null)
			{
				foreach (IContainerNodeShape container in containers)
				{
					if (container.ContentShape.containsShape(shape))
					{
						return true;
					}
				}
			}
			return false;
		}

		public int ElementShapeCount
		{
			get
			{
				int elementCount = 0;
				ICollection containers = getElementShapeContainers();
				if (containers != null)
				{
					foreach (IContainerNodeShape container in containers)
					{
						elementCount += container.ContentShape.ShapeCount;
					}
				}
				return elementCount;
			}
		}

		public IEnumerator ElementShapeEnumerator
		{
			get
			{
				// The order across containers follows Hashtable enumeration, which is not fixed;
				// within a container it follows that container's shape order.
				return getAllElementShapes().GetEnumerator();
			}
		}

		public IEnumerator ReverseElementShapeEnumerator
		{
			get
			{
				// Walks the same combined list from its end.
				return new Elrevia.Together.DiagramBasics.Util.ReverseListEnumerator(getAllElementShapes());
			}
		}

		private ICollection getAllElementShapes()
		{
			ArrayList allShapes = new ArrayList();
			ICollection containers = getElementShapeContainers();
			if (containers != null)
			{
				foreach (IContainerNodeShape container in containers)
				{
					allShapes.AddRange(container.ContentShape.Shapes);
				}
			}
			return allShapes;
		}

		public virtual void moveElementShapeToFront(IElementShape shape)
		{
			ICollection containers = getElementShapeContainers();
			if (containers != null)
			{
				foreach (IContainerNodeShape container in containers)
				{
					// Only the first container that holds the shape is changed.
					if (container.ContentShape.containsShape(shape))
					{
						container.ContentShape.moveToFront(shape);
						break;
					}
				}
			}
		}

		public virtual void moveElementShapeToBack(IElementShape shape)
		{
			ICollection containers = getElementShapeContainers();
			if (containers != null)
			{
				foreach (IContainerNodeShape container in containers)
				{
					if (container.ContentShape.containsShape(shape))
					{
						container.ContentShape.moveToBack(shape);
						return;
					}
				}
			}
		}
		public override Size getPreferredSize(int width)
		{
			// When a preferred size was given, or there is no layout manager, the stored
			// preferredSize is returned as is.
			if ((!PreferredSizeWasGiven) && (LayoutManager != null))
			{
				Size size = LayoutManager.getPreferredLayoutSize(this, width);
				// The layout size is first raised to InitialContentSize, then insets are added,
				// then min and max clamp it. Max is applied last, so it wins over min. Example:
				// layout 80x20, initial 100x0 and insets 10x6 give 110x26 before clamping.
				if (size.Width < initialContentSize.Width)
				{
					size.Width = initialContentSize.Width;
				}
				if (size.Height < initialContentSize.Height)
				{
					size.Height = initialContentSize.Height;
				}
				Insets insets = getInsets(size, true);
				size.Width += insets.width;
				size.Height += insets.height;
				Size minSize = getMinimumSize(width);
				Size maxSize = getMaximumSize(width);
				if (size.Width < minSize.Width)
				{
					size.Width = minSize.Width;
				}
				if (size.Height < minSize.Height)
				{
					size.Height = minSize.Height;
				}
				if (size.Width > maxSize.Width)
				{
					size.Width = maxSize.Width;
				}
				if (size.Height > maxSize.Height)
				{
					size.Height = maxSize.Height;
				}
				return size;
			}
			else
			{
				return preferredSize;
			}
		}

		protected Size InitialContentSize
		{
			// Write-only; until set it is 0x0 and enlarges nothing.
			set
			{
				this.initialContentSize = value;
			}
		}
	}
}
