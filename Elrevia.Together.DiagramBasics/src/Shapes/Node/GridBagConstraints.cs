using Elrevia.Together.OpenAPI3.Diagram.Shape;
using System;
using Elrevia.Together.DiagramBasics.Shapes.Common;

namespace Elrevia.Together.DiagramBasics.Shapes.Node {
	/// <summary>
	/// <c>GridBagConstraints</c> specifies placement constraints of a shape
	/// laid out in a grid bag layout.
	/// </summary>
	/// @see ILayoutManager
	/// @model
    public partial class GridBagConstraints : ICloneable {

        /// <summary>
        /// Specifies relative position to last component.
        /// </summary>
        /// @model
        public const int RELATIVE = -1;

        /// <summary>
        /// Specifies last column position.
        /// </summary>
        /// @model
        public const int REMAINDER = 0;

        /// <summary>
        /// Specifies that component should not be resized when it's display area bigger then 
        /// preferred size.
        /// </summary>
        /// @model
        public const int NONE = 0;

        /// <summary>
        /// Specifies that component should be resized vertically and horizontally
        /// to fit it's display area.
        /// </summary>
        /// @model
        public const int BOTH = 1;

        /// <summary>
        /// Specifies that component should not be resized vertically when 
        /// it's display area is bigger then preferred, but resized horizontally.
        /// </summary>
        /// @model
        public const int HORIZONTAL = 2;

        /// <summary>
        /// Specifies that component should not be resized horizontally when 
        /// it's display area is bigger then preferred, but resized vertically.
        /// </summary>
        /// @model
        public const int VERTICAL = 3;

        /// <summary>
        /// Specifies that component should be positioned in  center
        /// of display area.
        /// </summary>
        /// @model
        public const int CENTER = 10;

        /// <summary>
        /// Specifies that component should be positioned in top center
        /// of display area.
        /// </summary>
        /// @model
        public const int NORTH = 11;

        /// <summary>
        /// Specifies that component should be positioned in top right corner
        /// of display area.
        /// </summary>
        /// @model
        public const int NORTHEAST = 12;

        /// <summary>
        /// Specifies that component should be positioned in middle right side
        /// of display area.
        /// </summary>
        /// @model
        public const int EAST = 13;

        /// <summary>
        /// Specifies that component should be positioned in bottom right corner
        /// of display area.
        /// </summary>
        /// @model
        public const int SOUTHEAST = 14;

        /// <summary>
        /// Specifies that component should be positioned in bottom center
        /// of display area.
        /// </summary>
        /// @model
        public const int SOUTH = 15;

        /// <summary>
        /// Specifies that component should be positioned in bottom left corner
        /// of display area.
        /// </summary>
        /// @model
        public const int SOUTHWEST = 16;

        /// <summary>
        /// Specifies that component should be positioned in the middle left side
        /// of display area.
        /// </summary>
        /// @model
        public const int WEST = 17;

        /// <summary>
        /// Specifies that component should be positioned in top left corner
        /// of display area.
        /// </summary>
        /// @model
        public const int NORTHWEST = 18;

        /// <summary>
        /// Specifies that component should be positioned at page start.
        /// </summary>
        public const int PAGE_START = 19;

        /// <summary>
        /// Specifies that component should be positioned at page end.
        /// </summary>
        public const int PAGE_END = 20;

        /// <summary>
        /// Specifies that component should be positioned at line start.
        /// </summary>
        public const int LINE_START = 21;

        /// <summary>
        /// Specifies that component should be positioned at line end.
        /// </summary>
        public const int LINE_END = 22;

        /// <summary>
        /// Specifies that component should be positioned at first line start.
        /// </summary>
        public const int FIRST_LINE_START = 23;

        /// <summary>
        /// Specifies that component should be positioned at first line end.
        /// </summary>
        public const int FIRST_LINE_END = 24;

        /// <summary>
        /// Specifies that component should be positioned at last line start.
        /// </summary>
        public const int LAST_LINE_START = 25;

        /// <summary>
        /// Specifies that component should be positioned at last line end.
        /// </summary>
        public const int LAST_LINE_END = 26;

        /// <summary>
        /// Grid coordinate of shape. 0 is first column.
        /// 
        /// If it is GridBagConstraints.RELATIVE the shape will be 
        /// placed relative to last shape.
        /// 
        /// @see GridBagConstraints.RELATIVE
        /// @model
        /// </summary>
        public int gridx;

        /// <summary>
        /// Grid coordinate of shape. 0 is first row.
        /// 
        /// If it is GridBagConstraints.RELATIVE the shape will be 
        /// placed relative to last shape.
        /// 
        /// @see GridBagConstraints.RELATIVE
        /// @model
        /// </summary>
        public int gridy;

        /// <summary>
        /// How many columns shape is taken - default is 1.
        /// 
        /// If it is GridBagConstraints.REMAINDER, directs to wrap column around.
        /// @see GridBagConstraints.REMAINDER
        /// @model
        /// </summary>
        public int gridwidth;

        /// <summary>
        /// How many rows shape is taken - default is 1.
        /// 
        /// If it is GridBagConstraints.REMAINDER, directs to wrap row around.
        /// @see GridBagConstraints.REMAINDER
        /// @model
        /// </summary>
        public int gridheight;

        /// <summary>
        /// Specifies behaviour of layout manager when there is extra horizontal
        /// space available when one or more component horizontal weight is set.
        /// @model
        /// </summary>
        public double weightx;

        /// <summary>
        /// Specifies behaviour of layout manager when there is extra vertical
        /// space available when one or more component vertical weight is set.
        /// @model
        /// </summary>
        public double weighty;

        /// <summary>
        /// Specifies where component should be placed when his display area is
        /// bigger then preferred size and not resized.
        /// 
        /// GridBagConstraints.CENTER
        /// GridBagConstraints.NORTH
        /// GridBagConstraints.NORTHEAST
        /// GridBagConstraints.EAST,
        /// GridBagConstraints.SOUTHEAST
        /// GridBagConstraints.SOUTH
        /// GridBagConstraints.SOUTHWEST
        /// GridBagConstraints.WEST
        /// GridBagConstraints.NORTHWEST
        /// GridBagConstraints.PAGE_START
        /// GridBagConstraints.PAGE_END
        /// GridBagConstraints.LINE_START
        /// GridBagConstraints.LINE_END
        /// GridBagConstraints.FIRST_LINE_START
        /// GridBagConstraints.FIRST_LINE_END
        /// GridBagConstraints.LAST_LINE_START
        /// GridBagConstraints.LAST_LINE_END
        /// @see GridBagConstraints.CENTER
        /// @see GridBagConstraints.NORTH
        /// @see GridBagConstraints.NORTHEAST
        /// @see GridBagConstraints.EAST
        /// @see GridBagConstraints.SOUTHEAST
        /// @see GridBagConstraints.SOUTH
        /// @see GridBagConstraints.SOUTHWEST
        /// @see GridBagConstraints.WEST
        /// @see GridBagConstraints.NORTHWEST
        /// @see GridBagConstraints.PAGE_START
        /// @see GridBagConstraints.PAGE_END
        /// @see GridBagConstraints.LINE_START
        /// @see GridBagConstraints.LINE_END
        /// @see GridBagConstraints.FIRST_LINE_START
        /// @see GridBagConstraints.FIRST_LINE_END
        /// @see GridBagConstraints.LAST_LINE_START
        /// @see GridBagConstraints.LAST_LINE_END
        /// @model
        /// </summary>
        public int anchor;

        /// <summary>
        /// Specifies how the shape should be resized when it's display area
        /// is bigger then preferred size.
        /// 
        /// GridBagConstraints.NONE
        /// GridBagConstraints.HORIZONTAL
        /// GridBagConstraints.VERTICAL
        /// GridBagConstraints.BOTH
        /// </summary>
        /// <see cref="anchor"/>
        /// <see cref="NONE"/>
        /// <see cref="HORIZONTAL"/>
        /// <see cref="VERTICAL"/>
        /// <see cref="BOTH"/>
        public int fill;

        /// <summary>
        /// This field specifies the external padding of the shape, the minimum
        /// amount of space between the shape and the edges of it's
        /// display area.
        /// </summary>
        /// <see cref="Insets"/>
        public Insets insets;

        /// <summary>
        /// This field specifies the internal padding of the shape, how much 
        /// space to add to the internal minimum size of a shape.
        /// </summary>
        public int ipadx;

        /// <summary>
        /// This field specifies the internal padding of the shape, how much 
        /// space to add to the internal minimum size of a shape.
        /// </summary>
        public int ipady;

        /// <summary>
        /// Internal field caches shape display area X-coordinate.
        /// </summary>
        public int tempX;

        /// <summary>
        /// Internal field caches shape display area Y-coordinate.
        /// </summary>
        public int tempY;

        /// <summary>
        /// Internal field caches shape display area width.
        /// </summary>
        public int tempWidth;

        /// <summary>
        /// Internal field caches shape display area height.
        /// </summary>
        public int tempHeight;

        /// <summary>
        /// Internal field stores minimum shape's width
        /// </summary>
        public int minWidth;

        /// <summary>
        /// Internal field stores minimum shape's height
        /// </summary>
        public int minHeight;

        /// <summary>
        /// Fully initializes single GridBagConstraints entry
        /// that might be added to GridBag manager.
        /// </summary>
        /// <param name="gridx"> The initial gridx value.</param>
        /// <param name="gridy"> The initial gridy value.</param>
        /// <param name="gridwidth"> The initial gridwidth value.</param>
        /// <param name="gridheight"> The initial gridheight value.</param>
        /// <param name="weightx"> The initial weightx value.</param>
        /// <param name="weighty"> The initial weighty value.</param>
        /// <param name="anchor"> The initial anchor value.</param>
        /// <param name="fill"> The initial fill value.</param>
        /// <param name="insets"> The initial insets value.</param>
        /// <param name="ipadx"> The initial ipadx value.</param>
        /// <param name="ipady"> The initial ipady value.</param>
        public GridBagConstraints(int gridx, int gridy, int gridwidth, int gridheight, double weightx, double weighty, 
                                  int anchor, int fill, Insets insets, int ipadx, int ipady) {
            // Values are stored as given, with no range check. RELATIVE (-1) and REMAINDER (0) are
            // special only where their docs say so. NONE and REMAINDER share the value 0, so the
            // meaning depends on the field. tempX, tempY, tempWidth, tempHeight, minWidth and
            // minHeight stay 0 until a layout manager fills them.
            this.gridx = gridx;
            this.gridy = gridy;
            // A gridwidth or gridheight of 0 is REMAINDER, so a shape meant to span one cell needs
            // 1, not 0.
            this.gridwidth = gridwidth;
            this.gridheight = gridheight;
            // Expected to be NONE, HORIZONTAL, VERTICAL or BOTH (0 to 3). Other values are
            // accepted without complaint.
            this.fill = fill;
            this.ipadx = ipadx;
            this.ipady = ipady;
		    this.insets = insets;
		    // Expected to be one of the anchor constants, 10 through 26. Neither anchor nor fill
		    // is checked here.
		    this.anchor = anchor;
            // Weights are not limited to any range. Negative or very large values pass through
            // unchanged to the layout manager.
            this.weightx = weightx;
            this.weighty = weighty;
        }

        /// <summary>
        /// Returns object, so callers cast back to GridBagConstraints. Cloning lets one constraints
        /// object be reused as a template for several shapes.
        /// </summary>
        public object Clone() {
            GridBagConstraints gbc;
            // MemberwiseClone copies every field, including the temp and min fields, so a clone
            // taken after layout carries the original's last computed display area and minimum
            // size until the next layout overwrites them.
            gbc = (GridBagConstraints)MemberwiseClone();
            return gbc;
        }
    }
}
