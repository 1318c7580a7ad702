/*
 * Arranges a container's child node shapes in a grid of rows and columns, positions each one
 * inside its cell, and answers size and hit-test queries about the result. Each child's
 * GridBagConstraints lives in a table keyed by the child. Size queries get a GridBagLayoutInfo
 * from getLayoutInfo, passing MINSIZE or PREFERREDSIZE, and add up its per-column and per-row
 * sizes. layoutContainer runs arrangeGrid and then shifts the visible children into the parent's
 * coordinates. The origin, dimension, weight and location queries read the stored layoutInfo and
 * fall back to empty results while it is null.
 */
#region

using System;
using System.Collections;
using System.Drawing;
using Elrevia.Together.DiagramBasics.Shapes.Common;
using Elrevia.Together.OpenAPI3.Diagram.Shape;

#endregion

namespace Elrevia.Together.DiagramBasics.Shapes.Node {
    /// <summary>
    /// Results of one grid computation. width and height are the numbers of columns and rows in
    /// use, startx and starty are the grid origin, and the arrays hold the minimum size and weight
    /// of each column and row.
    /// </summary>
    public class GridBagLayoutInfo {
        public int width;
        public int height;
        public int startx;
        public int starty;
        public int[] minWidth;
        public int[] minHeight;
        public double[] weightX;
        public double[] weightY;

        /// <summary>
        /// Every array gets MAXGRIDSIZE slots, so width and height must stay at or below 512 or the
        /// Array.Copy calls in getLayoutDimensions and getLayoutWeights throw.
        /// </summary>
        public GridBagLayoutInfo() {
            minWidth = new int[GridBagLayout.MAXGRIDSIZE];
            minHeight = new int[GridBagLayout.MAXGRIDSIZE];
            weightX = new double[GridBagLayout.MAXGRIDSIZE];
            weightY = new double[GridBagLayout.MAXGRIDSIZE];
        }
    }

    public partial class GridBagLayout : ILayoutManager {
        public const int MAXGRIDSIZE = 512;
        public const int MINSIZE = 1;
        public const int PREFERREDSIZE = 2;
        /// <summary>
        /// Maps each child shape to its GridBagConstraints. Because it is a Hashtable, a missing
        /// child reads as null and a null key throws.
        /// </summary>
        protected Hashtable comptable;
        protected GridBagConstraints defaultConstraints;
        protected GridBagLayoutInfo layoutInfo;
        public int[] columnWidths;
        public int[] rowHeights;
        public double[] columnWeights;
        public double[] rowWeights;
        private bool rightToLeft = false;

        public GridBagLayout() {
            comptable = new Hashtable();
            defaultConstraints = new GridBagConstraints();
        }

        /// <summary>
        /// Stores the result of Clone rather than the caller's object, and replaces any earlier
        /// entry for the same child.
        /// </summary>
        public void setConstraints(INodeShapeEx comp,
            GridBagConstraints constraints) {
            comptable[comp] = constraints.Clone();
        }

        /// <summary>
        /// A child without an entry is registered with the default constraints as a side effect.
        /// The caller gets a Clone of the stored entry, so editing it does not change the layout.
        /// </summary>
        public GridBagConstraints getConstraints(INodeShapeEx comp) {
            GridBagConstraints constraints
                = (GridBagConstraints) comptable[comp];
            if (constraints == null) {
                setConstraints(comp, defaultConstraints);
                constraints = (GridBagConstraints) comptable[comp];
            }
            return (GridBagConstraints) constraints.Clone();
        }

        /// <summary>
        /// Same lookup and default registration as getConstraints, but it returns the stored
        /// instance itself, so any change made through it affects later layouts.
        /// </summary>
        protected GridBagConstraints lookupConstraints(INodeShapeEx comp) {
            GridBagConstraints constraints
                = (GridBagConstraints) comptable[comp];
            if (constraints == null) {
                setConstraints(comp, defaultConstraints);
                constraints = (GridBagConstraints) comptable[comp];
            }
            return constraints;
        }

        private void removeConstraints(INodeShapeEx comp) {
            comptable.Remove(comp);
        }

        public Point getLayoutOrigin() {
            Point origin = Point.Empty;
            if (layoutInfo != null) {
                origin.X = layoutInfo.startx;
                origin.Y = layoutInfo.starty;
            }
            return origin;
        }

        /// <summary>
        /// Returns two arrays, the column minimum widths and then the row minimum heights, each
        /// trimmed to the used width or height. Before any layoutInfo exists, both arrays are
        /// empty.
        /// </summary>
        public int[][] getLayoutDimensions() {
            if (layoutInfo == null) {
                int[][] dim2 = new int[2][];
                dim2[0] = new int[0];
                dim2[1] = new int[0];
                return dim2;
            }
            int[][] dim = new int[2][];
            dim[0] = new int[layoutInfo.width];
            dim[1] = new int[layoutInfo.height];
            Array.Copy(layoutInfo.minWidth, 0, dim[0], 0, layoutInfo.width);
            Array.Copy(layoutInfo.minHeight, 0, dim[1], 0, layoutInfo.height);
            return dim;
        }

        public double[][] getLayoutWeights() {
            if (layoutInfo == null) {
                double[][] dim2 = new double[2][];
                dim2[0] = new double[0];
                dim2[1] = new double[0];
                return dim2;
            }
            double[][] weights = new double[2][];
            weights[0] = new double[layoutInfo.width];
            weights[1] = new double[layoutInfo.height];
            Array.Copy(layoutInfo.weightX, 0, weights[0], 0, layoutInfo.width);
            Array.Copy(layoutInfo.weightY, 0, weights[1], 0, layoutInfo.height);
            return weights;
        }

        /// <summary>
        /// Maps a point to the grid cell that contains it. The column is found by adding minWidth
        /// values from startx until the running edge passes x. For example, with startx 0 and
        /// widths {10, 20}, x = 15 gives column 1 and x = 5 gives column 0. A point beyond the last
        /// edge gives width, one past the last index. Rows are found the same way.
        /// </summary>
        public Point location(int x, int y) {
            Point loc = Point.Empty;
            if (layoutInfo == null) {
                return loc;
            }
            int i;
            int d = layoutInfo.startx;
            if (!rightToLeft) {
                for (i = 0; i < layoutInfo.width; i++) {
                    d += layoutInfo.minWidth[i];
                    if (d > x) {
                        break;
                    }
                }
            } else {
                // Walks the columns from the last one, testing the edge before adding that
                // column's width, and then moves the index up by one after the loop.
                for (i = layoutInfo.width - 1; i >= 0; i--) {
                    if (d > x) {
                        break;
                    }
                    d += layoutInfo.minWidth[i];
                }
                i++;
            }
            loc.X = i;
            d = layoutInfo.starty;
            for (i = 0; i < layoutInfo.height; i++) {
                d += layoutInfo.minHeight[i];
                if (d > y) {
                    break;
                }
            }
            loc.Y = i;
            return loc;
        }

        /// <summary>
        /// Constraints of any other type, including null, are ignored, so the child keeps whatever
        /// entry it already has.
        /// </summary>
        public void addLayoutComponent(INodeShapeEx comp, object constraints) {
            if (constraints is GridBagConstraints) {
                setConstraints(comp, (GridBagConstraints) constraints);
            }
        }

        public void removeLayoutComponent(INodeShapeEx comp) {
            removeConstraints(comp);
        }

        /// <summary>
        /// Differs from getMinimumLayoutSize only in the mode passed to getLayoutInfo. Both then
        /// total the minWidth and minHeight arrays of the returned info through getMinSize.
        /// </summary>
        public Size getPreferredLayoutSize(IContainerNodeShape parent,
            int width) {
            GridBagLayoutInfo info = getLayoutInfo(parent, PREFERREDSIZE,
                width);
            return getMinSize(parent, info);
        }

        public Size getMinimumLayoutSize(IContainerNodeShape parent,
            int width) {
            GridBagLayoutInfo info = getLayoutInfo(parent, MINSIZE, width);
            return getMinSize(parent, info);
        }

        public Size getMaximumLayoutSize(IContainerNodeShape target,
            int width) {
            return Shape.MAX_SIZE;
        }

        public float getLayoutAlignmentX(IContainerNodeShape parent) {
            return 0.5f;
        }

        public float getLayoutAlignmentY(IContainerNodeShape parent) {
            return 0.5f;
        }

        public void invalidateLayout(IContainerNodeShape target) {
        }

        /// <summary>
        /// The order matters: arrangeGrid places the children first, and moveChildrenIntoParent
        /// then offsets the positions it finds.
        /// </summary>
        public void layoutContainer(IContainerNodeShape parent) {
            arrangeGrid(parent);
            moveChildrenIntoParent(parent);
        }

        /// <summary>
        /// Adds the parent's X to each visible, non-empty child. It also shifts Y so that the
        /// topmost such child lands at parent.Location.Y plus the top inset. For example, with the
        /// parent at (100, 50), a top inset of 4 and children at Y 10 and 30, they end up at Y 54
        /// and 74. With no qualifying child, y stays int.MaxValue, and the second loop also skips
        /// everything because it uses the same test.
        /// </summary>
        private void moveChildrenIntoParent(IContainerNodeShape parent) {
            int y = int.MaxValue;
            for (int i = 0; i < parent.Shapes.Count; i++) {
                INodeShapeEx child = (INodeShapeEx) parent.Shapes[i];
                if (child.Visible && !child.Size.IsEmpty
                    && child.Location.Y < y) {
                    y = child.Location.Y;
                }
            }
            Insets ins = parent.getInsets(parent.Size, false);
            for (int i = 0; i < parent.Shapes.Count; i++) {
                INodeShapeEx child = (INodeShapeEx) parent.Shapes[i];
                if (child.Visible && !child.Size.IsEmpty) {
                    Point p = child.Location;
                    child.Location = new Point(p.X + parent.Location.X, p.Y - y
                        + parent.Location.Y + ins.top);
                }
            }
        }

        /// <summary>
        /// Shrinks the cell rectangle r by the constraint insets. Then, unless fill allows
        /// stretching on an axis, it clamps that axis to the minimum size plus padding and uses the
        /// leftover space to place the child according to the anchor.
        /// </summary>
        protected void adjustForGravity(GridBagConstraints constraints,
            ref Rectangle r) {
            if (!rightToLeft) {
                r.X += constraints.insets.left;
            } else {
                r.X -= r.Width - constraints.insets.right;
            }
            r.Width -= (constraints.insets.left + constraints.insets.right);
            r.Y += constraints.insets.top;
            r.Height -= (constraints.insets.top + constraints.insets.bottom);
            int a = 0;
            // Width keeps the whole cell only when fill is 1 or 2. Otherwise the excess goes into
            // a. For example, with a cell 100 wide, minWidth 30 and ipadx 4, a becomes 66 and the
            // width becomes 34.
            if (constraints.fill != 2
                && constraints.fill != 1
                && r.Width > (constraints.minWidth + constraints.ipadx)) {
                a = r.Width - (constraints.minWidth + constraints.ipadx);
                r.Width = (constraints.minWidth + constraints.ipadx);
            }
            int b = 0;
            // Height keeps the whole cell only when fill is 1 or 3, and the excess goes into b.
            if (constraints.fill != 3
                && constraints.fill != 1
                && r.Height > (constraints.minHeight + constraints.ipady)) {
                b = r.Height - (constraints.minHeight + constraints.ipady);
                r.Height = (constraints.minHeight + constraints.ipady);
            }
            // Each anchor moves r by none, half or all of the leftover space a and b. In the
            // example above, anchor 10 adds 33 to X and half of b to Y, and anchor 18 leaves the
            // rectangle at the top-left of the cell. Anchors 21 to 26 choose the horizontal side
            // based on rightToLeft.
            switch (constraints.anchor) {
                case 10:
                    r.X += a / 2;
                    r.Y += b / 2;
                    break;
                case 11:
                case 19:
                    r.X += a / 2;
                    break;
                case 12:
                    r.X += a;
                    break;
                case 13:
                    r.X += a;
                    r.Y += b / 2;
                    break;
                case 14:
                    r.X += a;
                    r.Y += b;
                    break;
                case 15:
                case 20:
                    r.X += a / 2;
                    r.Y += b;
                    break;
                case 16:
                    r.Y += b;
                    break;
                case 17:
                    r.Y += b / 2;
                    break;
                case 18:
                    break;
                case 21:
                    if (rightToLeft) {
                        r.X += a;
                    }
                    r.Y += b / 2;
                    break;
                case 22:
                    if (!rightToLeft) {
                        r.X += a;
                    }
                    r.Y += b / 2;
                    break;
                case 23:
                    if (rightToLeft) {
                        r.X += a;
                    }
                    break;
                case 24:
                    if (!rightToLeft) {
                        r.X += a;
                    }
                    break;
                case 25:
                    if (rightToLeft) {
                        r.X += a;
                    }
                    r.Y += b;
                    break;
                case 26:
                    if (!rightToLeft) {
                        r.X += a;
                    }
                    r.Y += b;
                    break;
                // Any anchor outside 10 to 26 throws, which stops the layout.
                default:
                    throw new ArgumentException("illegal anchor value");
            }
        }

        /// <summary>
        /// Adds up the first width column widths and the first height row heights. The parent's
        /// insets are then asked for with that content size and added on both sides.
        /// </summary>
        protected Size getMinSize(IContainerNodeShape parent,
            GridBagLayoutInfo info) {
            Size d = Size.Empty;
            int i;
            int w = 0;
            int h = 0;
            for (i = 0; i < info.width; i++) {
                w += info.minWidth[i];
            }
            for (i = 0; i < info.height; i++) {
                h += info.minHeight[i];
            }
            Insets insets = parent.getInsets(new Size(w, h), true);
            d.Width = w + insets.left + insets.right;
            d.Height = h + insets.top + insets.bottom;
            return d;
        }
    }
}
