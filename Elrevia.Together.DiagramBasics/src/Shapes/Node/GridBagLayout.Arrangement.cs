using System;
using System.Collections;
using System.Drawing;
using Elrevia.Together.DiagramBasics.Shapes.Common;
using Elrevia.Together.OpenAPI3.Diagram.Shape;

namespace Elrevia.Together.DiagramBasics.Shapes.Node {
    public partial class GridBagLayout {
        /// <summary>
        /// Places each visible child in its cells (a RELATIVE position follows the previous child
        /// in the row, a REMAINDER span closes the row) and sizes columns and rows to the largest
        /// child they hold, with the child's padding and insets.
        /// </summary>
        protected GridBagLayoutInfo getLayoutInfo(IContainerNodeShape parent, int sizeflag, int width) {
            GridBagLayoutInfo info = new GridBagLayoutInfo();
            int curX = 0, curY = 0;
            ArrayList comps = new ArrayList();
            foreach (object o in parent.Shapes) {
                INodeShapeEx comp = o as INodeShapeEx;
                if (comp == null || !comp.Visible) {
                    continue;
                }
                GridBagConstraints c = lookupConstraints(comp);
                int x = c.gridx >= 0 ? c.gridx : curX;
                int y = c.gridy >= 0 ? c.gridy : curY;
                int w = c.gridwidth > 0 ? c.gridwidth : 1;
                int h = c.gridheight > 0 ? c.gridheight : 1;
                c.tempX = x;
                c.tempY = y;
                c.tempWidth = w;
                c.tempHeight = h;
                if (c.gridwidth == GridBagConstraints.REMAINDER) {
                    curX = 0;
                    curY = y + h;
                } else {
                    curX = x + w;
                    curY = y;
                }
                Size d = sizeflag == MINSIZE ? comp.getMinimumSize(width) : comp.getPreferredSize(width);
                c.minWidth = d.Width;
                c.minHeight = d.Height;
                info.width = Math.Max(info.width, x + w);
                info.height = Math.Max(info.height, y + h);
                comps.Add(c);
            }
            // Single cells first, so a spanning child only adds what its columns still lack.
            for (int pass = 0; pass < 2; pass++) {
                foreach (GridBagConstraints c in comps) {
                    bool single = c.tempWidth == 1 && c.tempHeight == 1;
                    if (single != (pass == 0)) {
                        continue;
                    }
                    int needW = c.minWidth + c.ipadx + c.insets.left + c.insets.right;
                    int needH = c.minHeight + c.ipady + c.insets.top + c.insets.bottom;
                    int haveW = 0, haveH = 0;
                    for (int i = c.tempX; i < c.tempX + c.tempWidth; i++) {
                        haveW += info.minWidth[i];
                    }
                    for (int i = c.tempY; i < c.tempY + c.tempHeight; i++) {
                        haveH += info.minHeight[i];
                    }
                    if (needW > haveW) {
                        info.minWidth[c.tempX + c.tempWidth - 1] += needW - haveW;
                    }
                    if (needH > haveH) {
                        info.minHeight[c.tempY + c.tempHeight - 1] += needH - haveH;
                    }
                    int lastX = c.tempX + c.tempWidth - 1, lastY = c.tempY + c.tempHeight - 1;
                    info.weightX[lastX] = Math.Max(info.weightX[lastX], c.weightx);
                    info.weightY[lastY] = Math.Max(info.weightY[lastY], c.weighty);
                }
            }
            return info;
        }

        /// <summary>
        /// Lays the children out in the parent's area (at their minimum sizes where it is smaller than
        /// their preferred ones): space beyond the columns' and rows' needs is
        /// shared out by weight, then each child is fitted into its cells by fill and anchor.
        /// </summary>
        protected void arrangeGrid(IContainerNodeShape parent) {
            Size size = parent.Size;
            Insets insets = parent.getInsets(size, true);
            int width = size.Width - insets.left - insets.right;
            GridBagLayoutInfo info = getLayoutInfo(parent, PREFERREDSIZE, width);
            Size needs = getMinSize(parent, info);
            if (size.Width < needs.Width || size.Height < needs.Height)
                info = getLayoutInfo(parent, MINSIZE, width);
            if (info.width == 0 || info.height == 0) {
                layoutInfo = info;
                return;
            }
            int height = size.Height - insets.top - insets.bottom;
            distribute(info.minWidth, info.weightX, info.width, width);
            distribute(info.minHeight, info.weightY, info.height, height);
            info.startx = insets.left;
            info.starty = insets.top;
            layoutInfo = info;
            foreach (object o in parent.Shapes) {
                INodeShapeEx comp = o as INodeShapeEx;
                if (comp == null || !comp.Visible) {
                    continue;
                }
                GridBagConstraints c = lookupConstraints(comp);
                Rectangle r = new Rectangle(info.startx, info.starty, 0, 0);
                for (int i = 0; i < c.tempX; i++) {
                    r.X += info.minWidth[i];
                }
                for (int i = 0; i < c.tempY; i++) {
                    r.Y += info.minHeight[i];
                }
                for (int i = c.tempX; i < c.tempX + c.tempWidth; i++) {
                    r.Width += info.minWidth[i];
                }
                for (int i = c.tempY; i < c.tempY + c.tempHeight; i++) {
                    r.Height += info.minHeight[i];
                }
                adjustForGravity(c, ref r);
                if (r.Width <= 0 || r.Height <= 0) {
                    comp.Size = Size.Empty;
                } else {
                    comp.Location = r.Location;
                    comp.Size = r.Size;
                }
            }
        }

        /// <summary>
        /// Adds the difference between the available and the needed length to the cells by their
        /// weights; with no weights the cells keep their needs.
        /// </summary>
        private static void distribute(int[] cells, double[] weights, int count, int available) {
            int needed = 0;
            double total = 0;
            for (int i = 0; i < count; i++) {
                needed += cells[i];
                total += weights[i];
            }
            int diff = available - needed;
            if (diff <= 0 || total <= 0) {
                return;
            }
            int given = 0;
            int last = -1;
            for (int i = 0; i < count; i++) {
                if (weights[i] > 0) {
                    int add = (int)(diff * weights[i] / total);
                    cells[i] += add;
                    given += add;
                    last = i;
                }
            }
            cells[last] += diff - given;
        }
    }
}
