using System;
using java.util;

namespace com.tormera.modules.nlayout.geometry
{
	/// <summary>
	/// Provides some functions that serve to handling rectangular boxes, such as calculating
	/// distances between bobies, joining boxes, etc. All methods uses java.awt.<code>Rectangle</code>
	/// to represent a box. <p>
	/// As defined in java.awt.<code>Rectangle</code> the reper point of rectangles is it's left-top
	/// corner, so the (x,y) - coordinates are calculated from left to right (for x) and from
	/// top to bottom (for y) and box's width is a positive value (i.e. <code>box.width >= 0</code>).</p>
	/// <p><b>Warning:</b> Rectangles with zero width or/and height are invalid. Operations
	/// on such rectangles may causes unpredictable results. </p>
	/// </summary>
	public abstract class BoxInfo
	{
		/// <summary>
		/// Constant (<code>=12</code>) that represents top side of a box.
		/// <code>RIGHT_SIDE</code>, <code>BOTTOM_SIDE</code>, <code>LEFT_SIDE</code>.
		/// </summary>
		public const sbyte TOP_SIDE = (sbyte) 12;
		
		/// <summary>
		/// Constant (<code>=14</code>) that represents right side of a box.
		/// </summary>
		public const sbyte RIGHT_SIDE = (sbyte) 14;
		
		/// <summary>
		/// Constant (<code>=16</code>) that represents bottom side of a box.
		/// </summary>
		public const sbyte BOTTOM_SIDE = (sbyte) 16;
		
		/// <summary>
		/// Constant (<code>=18</code>) that represents left side of a box.
		/// </summary>
		public const sbyte LEFT_SIDE = (sbyte) 18;
		
		/// <summary>
		/// Constant (<code>=11</code>) that represents top left corner of a box.
		/// <code>RIGHT_TOP_CORNER</code>, <code>RIGHT_BOTTOM_CORNER</code>, <code>LEFT_BOTTOM_CORNER</code>.
		/// </summary>
		public const sbyte LEFT_TOP_CORNER = (sbyte) 11;
		
		/// <summary>
		/// Constant (<code>=13</code>) that represents top right corner of a box.
		/// </summary>
		public const sbyte RIGHT_TOP_CORNER = (sbyte) 13;
		
		/// <summary>
		/// Constant (<code>=15</code>) that represents bottom right corner of a box.
		/// </summary>
		public const sbyte RIGHT_BOTTOM_CORNER = (sbyte) 15;
		
		/// <summary>
		/// Constant (<code>=17</code>) That represents bottom left corner of a box.
		/// </summary>
		public const sbyte LEFT_BOTTOM_CORNER = (sbyte) 17;
		
		/// <summary>
		/// Number of sides of a box (<code>=4</code>).
		/// </summary>
		public const sbyte SIDE_AMOUNT = (sbyte) 4;
		
		/// <summary>
		/// Used to determine the exit value of side iterator.
		/// </summary>
		public const sbyte COMMON_WRONG = (sbyte) 77;
		
		/// <summary>
		/// Used to determine available bit of a point.
		/// </summary>
		public const bool X_COORDINATE = true;
		
		/// <summary>
		/// Used to determine available bit of a point.
		/// </summary>
		public const bool Y_COORDINATE = false;
		
		/// <summary>
		/// Used for determining order to iterate over corners of a box (clockwise order).
		/// </summary>
		public const bool CLOCKWISE_ORDER = true;
		
		/// <summary>
		/// Used for determining order to iterate over corners of a box (counterclockwise order).
		/// </summary>
		public const bool COUNTERCLOCKWISE_ORDER = false;
		
		
		/// <summary>
		/// Returns value of specified side name.
		/// </summary>
		/// <param name="side"> value of any N/A byte value that specifies a side. </param>
		/// <returns> <code>RIGHT_SIDE</code>, <code>LEFT_SIDE</code>, 
		/// <code>TOP_SIDE</code>, <code>BOTTOM_SIDE</code>.
		/// </returns>
		public static System.String getSideName(sbyte side)
		{
			// The case labels are the raw values of LEFT_SIDE, TOP_SIDE, RIGHT_SIDE and
			// BOTTOM_SIDE; they must be kept in step with those constants.
			switch (side)
			{
				
				case (sbyte) 18:  return "Left";
				
				case (sbyte) 12:  return "Top";
				
				case (sbyte) 14:  return "Right";
				
				case (sbyte) 16:  return "Buttom";
				
				// Any other value is reported with its number rather than by throwing an
				// exception.
				default:  return "Wrong side (" + (int) side + ")";
				
			}
		}
		
		/// <summary>
		/// Returns value of specified corner name.
		/// </summary>
		/// <param name="corner"> a value of any N/A byte value that specifies a corner. </param>
		/// <returns> <code>RIGHT_TOP_CORNER</code>, <code>LEFT_TOP_CORNER</code>, 
		/// <code>RIGHT_BOTTOM_CORNER</code>, <code>LEFT_BOTTOM_CORNER</code>.
		/// </returns>
		public static System.String getCornerName(sbyte corner)
		{
			// The case labels are the raw values of LEFT_BOTTOM_CORNER, LEFT_TOP_CORNER,
			// RIGHT_BOTTOM_CORNER and RIGHT_TOP_CORNER.
			switch (corner)
			{
				
				case (sbyte) 17:  return "Left-buttom";
				
				case (sbyte) 11:  return "Left-top";
				
				case (sbyte) 15:  return "Right-buttom";
				
				case (sbyte) 13:  return "Right-top";
				
				default:  return "Wrong corner(" + (int) corner + ")";
				
			}
		}
		
		/// <summary>
		/// Returns value of specified side or corner name
		/// Wichever is specifed by <code>element</code>.
		/// </summary>
		/// <param name="element"> any N/A byte value that specifies a side or a corner. </param>
		/// <returns> String representation of corner or
		/// <code>"unknown"</code> if corners's or side's id  is incorrect. 
		/// </returns>
		public static System.String getElementName(sbyte element)
		{
			// Side and corner values never overlap (even numbers are sides, odd numbers are
			// corners), so the order of these two checks does not matter.
			if (sideIsValid(element))
			{
				return getSideName(element);
			}
			else if (cornerIsValid(element))
			{
				return getCornerName(element);
			}
			else
			{
				return "unknown";
			}
		}
		
		/// <summary>
		/// Checks whether specified side value corresponds to one of valid
		/// sides. To be valid the side id value must take one of the follows:
		/// <code>RIGHT_SIDE</code>, <code>LEFT_SIDE</code>, 
		/// <code>TOP_SIDE</code>, <code>BOTTOM_SIDE</code>.
		/// </summary>
		/// <param name="side"> any N/A byte specify side. </param>
		/// <returns> true if the value represents one of correct side names.
		/// false otherwise.
		/// </returns>
		public static bool sideIsValid(sbyte side)
		{
			if (side == (sbyte) 18 || side == (sbyte) 12 || 
				side == (sbyte) 14 || side == (sbyte) 16)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		
		/// <summary>
		/// Checks whether specified corner value corresponds to one of valid
		/// corners. To be valid the corner id value must take one of the follows:
		/// <code>RIGHT_TOP_CORNER</code>, <code>LEFT_TOP_CORNER</code>, 
		/// <code>RIGHT_BOTTOM_CORNER</code>, <code>LEFT_BOTTOM_CORNER</code>.
		/// </summary>
		/// <param name="corner"> any N/A byte that specifying corner value. </param>
		/// <returns> true if the value represents one of correct corner names.
		/// false otherwise.
		/// </returns>
		public static bool cornerIsValid(sbyte corner)
		{
			if (corner == (sbyte) 17 || corner == (sbyte) 11 || 
				corner == (sbyte) 15 || corner == (sbyte) 13)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		
		/// <summary>
		/// Returns iterator over box's sides. Values retrieved by <code>next()</code>
		/// are of type Byte.
		/// </summary>
		/// <returns> instance of Iterator.
		/// </returns>
		public static java.util.Iterator getSidesIterator()
		{
			java.util.Iterator tempLocal = new SideIterator();
			
			return tempLocal;
		}
		
		/// <summary>
		/// Returns collection, containing box's side values.
		/// </summary>
		/// <returns> collection of box's sides.
		/// </returns>
		public static ArrayList getSides()
		{
			ArrayList sides = new ArrayList();
			// The order is left, top, right, bottom, which is the same order SideIterator
			// produces.
			sides.add((object) new java.lang.Byte((sbyte) 18));
			sides.add((object) new java.lang.Byte((sbyte) 12));
			sides.add((object) new java.lang.Byte((sbyte) 14));
			sides.add((object) new java.lang.Byte((sbyte) 16));
			return sides;
		}
		
		/// <summary>
		/// Returns plane segment lying on side specified.
		/// <code>RIGHT_SIDE</code>, <code>LEFT_SIDE</code>,
		/// <code>TOP_SIDE</code>, <code>BOTTOM_SIDE</code>.
		/// </summary>
		/// <param name="rect"> the plane box. </param>
		/// <param name="side"> a value of side. </param>
		/// <returns> descibed plane segment. 
		/// Returns <code>null</code>if the side is incorrect.
		/// </returns>
		public static PlaneSegment getSide(java.awt.Rectangle rect, sbyte side)
		{
			// Each segment runs from the corner with smaller coordinates to the corner with larger
			// ones, for example from top to bottom on the left side.
			switch (side)
			{
				
				case (sbyte) 18:  return 
						 new PlaneSegment(new java.awt.Point(rect.x, rect.y), new java.awt.Point(rect.x, rect.y + rect.height));
				
				case (sbyte) 12:  return 
						 new PlaneSegment(new java.awt.Point(rect.x, rect.y), new java.awt.Point(rect.x + rect.width, rect.y));
				
				case (sbyte) 14:  return 
						 new PlaneSegment(new java.awt.Point(rect.x + rect.width, rect.y), new java.awt.Point(rect.x + rect.width, rect.y + rect.height));
				
				case (sbyte) 16:  return 
						 new PlaneSegment(new java.awt.Point(rect.x, rect.y + rect.height), new java.awt.Point(rect.x + rect.width, rect.y + rect.height));
				
				default:  return null;
				
			}
		}
		
		/// <summary>
		/// Returns length of specified side.
		/// <code>RIGHT_SIDE</code>, <code>LEFT_SIDE</code>,
		/// <code>TOP_SIDE</code>, <code>BOTTOM_SIDE</code>.
		/// </summary>
		/// <param name="rect"> the box. </param>
		/// <param name="side"> value of side. </param>
		/// <returns> - length of the specified side.
		/// -1 if side value is invalid.
		/// </returns>
		public static int getSideLength(java.awt.Rectangle rect, sbyte side)
		{
			switch (side)
			{
				
				// Vertical sides have the box height as their length, and horizontal sides have
				// its width.
				case (sbyte) 18:  return rect.height;
				
				case (sbyte) 12:  return rect.width;
				
				case (sbyte) 14:  return rect.height;
				
				case (sbyte) 16:  return rect.width;
				
				default:  return -1;
				
			}
		}
		
		/// <summary>
		/// Return reference to one dimensional segment line that represents
		/// specified side.
		/// </summary>
		/// <param name="rect"> rectangular box. </param>
		/// <param name="side"> id of side of the box. </param>
		/// <returns> one dimensional segment that describes bounds
		/// of the side, or <code>null</code> if side value is invalid.
		/// </returns>
		public static LineSegment getSideLine(java.awt.Rectangle rect, sbyte side)
		{
			// A vertical side yields its y extent and a horizontal side its x extent; for a box
			// (10,20,30,40) the left side gives 20..60.
			if (sideIsVertical(side))
			{
				return new LineSegment((float) rect.y, (float) (rect.y + rect.height));
			}
			else if (sideIsHorizontal(side))
			{
				return new LineSegment((float) rect.x, (float) (rect.x + rect.width));
			}
			else
			{
				return null;
			}
		}
		
		/// <summary>
		/// Returns reference to one of the corners of the box.
		/// </summary>
		/// <param name="rect"> rectangle box. </param>
		/// <param name="corner"> a value of corner. </param>
		/// <returns> <code>Point</code> that represents desrcive corner.
		/// Or<code>null</code>if rectangle referece is <code>null</code> or
		/// corner's value is incorrect. 
		/// </returns>
		/// <seealso cref="RIGHT_TOP_CORNER">RIGHT_TOP_CORNER</seealso>
		/// <seealso cref="LEFT_TOP_CORNER">LEFT_TOP_CORNER</seealso>
		/// <seealso cref="RIGHT_BOTTOM_CORNER">RIGHT_BOTTOM_CORNER</seealso>
		/// <seealso cref="LEFT_BOTTOM_CORNER">LEFT_BOTTOM_CORNER</seealso>
		public static java.awt.Point getCorner(java.awt.Rectangle rect, sbyte corner)
		{
			// Only a null rectangle is checked; an invalid corner value also falls through to a
			// null result.
			if (rect == null)
			{
				return null;
			}
			sbyte cornerValue = corner;
			if (cornerValue == (sbyte) 11)
			{
				return new java.awt.Point(rect.x, rect.y);
			}
			else if (cornerValue == (sbyte) 13)
			{
				return new java.awt.Point(rect.x + rect.width, rect.y);
			}
			else if (cornerValue == (sbyte) 15)
			{
				return new java.awt.Point(rect.x + rect.width, rect.y + rect.height);
			}
			else if (cornerValue == (sbyte) 17)
			{
				return new java.awt.Point(rect.x, rect.y + rect.height);
			}
			else
			{
				return null;
			}
		}
		
		/// <summary>
		/// Returns reference to a <code>Point</code>, indicating the geometric
		/// center of the box.
		/// </summary>
		/// <param name="rect"> specified box. </param>
		/// <returns> reference to a <code>Point</code>, indicating the geometric
		/// center of the box.
		/// </returns>
		public static java.awt.Point getCenter(java.awt.Rectangle rect)
		{
			if (rect == null)
				return null;
			// Integer division rounds the center toward the left-top corner; for a box (0,0,5,5)
			// the center is (2,2).
			return new java.awt.Point(rect.x + (rect.width / 2), rect.y + (rect.height / 2));
		}
		
		/// <summary>
		/// Returns constant coordinate value for any box's side. Since
		/// geometric side is always a section of line, then it has one
		/// constant coordinate, described value value.
		/// <code>RIGHT_SIDE</code>, <code>LEFT_SIDE</code>,
		/// <code>TOP_SIDE</code>, <code>BOTTOM_SIDE</code>.
		/// </summary>
		/// <param name="rect"> specified box. </param>
		/// <param name="side"> specified side of the box. </param>
		/// <returns> value of constant coordinate of specified side,
		/// or <code>Integer.MIN_VALUE</code> if side is invalid.
		/// </returns>
		public static int getSideConstantCoordinateValue(java.awt.Rectangle rect, sbyte side)
		{
			// Left and right sides return a fixed x value, and top and bottom sides return a fixed
			// y value.
			switch (side)
			{
				
				case (sbyte) 18:  return rect.x;
				
				case (sbyte) 12:  return rect.y;
				
				case (sbyte) 14:  return rect.x + rect.width;
				
				case (sbyte) 16:  return rect.y + rect.height;
				
				// Int32.MinValue marks an invalid side, so callers must check for it before doing
				// arithmetic with the result.
				default:  return System.Int32.MinValue;
				
			}
		}
		
		/// <summary>
		/// Returns indicator specifying whether side |is constant by <code>x<code> or 
		/// by <code>y</code> axis, i.e. belongs to line paralell to <code>x<code> or
		/// paralell to <code>y</code> axis.
		/// <code>RIGHT_SIDE</code>, <code>LEFT_SIDE</code>,
		/// <code>TOP_SIDE</code>, <code>BOTTOM_SIDE</code>.
		/// </summary>
		/// <param name="side"> the value of side. </param>
		/// <returns> <code>true</code> if coordinate is constant by <code>y</code> and 
		/// variable by <code>x</code>(belongs to section of line </br>
		/// paralell to <code>y</code> axis) and <code>false</code> in another
		/// way.
		/// </returns>
		public static bool getSideConstantCoordinate(sbyte side)
		{
			// Returns true only for the vertical sides (left, right) and false for everything
			// else, including invalid values.
			if (side == (sbyte) 18 || side == (sbyte) 14)
			{
				return true;
			}
			else if (side == (sbyte) 12 || side == (sbyte) 16)
			{
				return false;
			}
			else
			{
				return false;
			}
		}
		
		/// <summary>
		/// Returns indicator specifying whether side is variable by <code>x<code> or 
		/// by <code>y</code> axis, i.e. belongs to line paralell to <code>x<code> or
		/// paralell to <code>y</code> axis.
		/// <code>RIGHT_SIDE</code>, <code>LEFT_SIDE</code>,
		/// <code>TOP_SIDE</code>, <code>BOTTOM_SIDE</code>.
		/// </summary>
		/// <param name="side"> the value of side. </param>
		/// <returns> <code>true</code> if coordinate is variable by <code>y</code> and 
		/// constant by <code>x</code>(belongs to section of line </br>
		/// paralell to <code>y</code> axis) and <code>false</code> in another
		/// way.
		/// </returns>
		public static bool getSideVariableCoordinate(sbyte side)
		{
			// Returns true only for the horizontal sides (top, bottom), so an invalid side gives
			// false from both this method and getSideConstantCoordinate.
			if (side == (sbyte) 18 || side == (sbyte) 14)
			{
				return false;
			}
			else if (side == (sbyte) 12 || side == (sbyte) 16)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		
		/// <summary>
		/// Returns point, that lies on specified side of specified box and
		/// has coordinate of variable specified. 
		/// </summary>
		/// <param name="rect"> the rectangle to find point into. </param>
		/// <param name="side"> the value of side. </param>
		/// <param name="coordinate"> the variable coordinate of the point to return. </param>
		/// <returns> <code>Point</code> that lies on specified side of rectangle and
		/// has specified coordinate. If coordinate is out of side
		/// then the nearest correct <code>Point</code> is returned. (Points
		/// <code>Point(rectangle.x, coordinate)</code>, 
		/// <code>Point(rectangle.x, rectangle.y+rectangle.heght)</code>,
		/// <code>Point(rectangle.x+rectangle.width, coordinate)</code>,
		/// <code>Point(rectangle.x+rectangle.width, rectangle.y+rectangle.height)</code>,
		/// <code>Point(coordinate, rectangle.y)</code>
		/// <code>Point(rectangle.x+rectangle.width, rectangle.y)</code>,
		/// <code>Point(coordinate, rectangle.y+rectangle.height)</code>,
		/// <code>Point(rectangle.x+rectangle.height, rectangle.y+rectangle.height)</code>).
		/// If wrong side is specified <code>null</code> is returned.
		/// </returns>
		public static java.awt.Point getPointOnSide(java.awt.Rectangle rect, sbyte side, int coordinate)
		{
			// The coordinate is clamped to the side's extent; on the left side of a box
			// (0,10,50,20), coordinate 40 becomes (0,30).
			switch (side)
			{
				
				case (sbyte) 18: 
					if (coordinate < rect.y)
					{
						coordinate = rect.y;
					}
					else if (coordinate > rect.y + rect.height)
					{
						coordinate = rect.y + rect.height;
					}
					return new java.awt.Point(rect.x, coordinate);
				
				case (sbyte) 12: 
					if (coordinate < rect.x)
					{
						coordinate = rect.x;
					}
					else if (coordinate > rect.x + rect.width)
					{
						coordinate = rect.x + rect.width;
					}
					return new java.awt.Point(coordinate, rect.y);
				
				case (sbyte) 14: 
					if (coordinate < rect.y)
					{
						coordinate = rect.y;
					}
					else if (coordinate > rect.y + rect.height)
					{
						coordinate = rect.y + rect.height;
					}
					return new java.awt.Point(rect.x + rect.width, coordinate);
				
				case (sbyte) 16: 
					if (coordinate < rect.x)
					{
						coordinate = rect.x;
					}
					else if (coordinate > rect.x + rect.width)
					{
						coordinate = rect.x + rect.width;
					}
					return new java.awt.Point(coordinate, rect.y + rect.height);
				
				default: 
					return null;
				
			}
		}
		
		/// <summary>
		/// Checks whether specified point belong to side of specified box.
		/// </summary>
		/// <param name="rect"> the box. </param>
		/// <param name="side"> the value of the side. </param>
		/// <param name="point"> the point. </param>
		/// <returns> <code>true</code> if point belongs to specified side and
		/// <code>false</code> in another case.
		/// </returns>
		public static bool pointBelongToSide(java.awt.Rectangle rect, sbyte side, java.awt.Point point)
		{
			return pointBelongToSide(rect, side, point, 0);
		}
		
		/// <summary>
		/// Checks whether specified point belongs to specified side,
		/// considering given permissible error.
		/// </summary>
		/// <param name="rect"> box. </param>
		/// <param name="side"> side of the box. </param>
		/// <param name="point"> the point. </param>
		/// <param name="proximity"> permissible error. </param>
		/// <returns> <code>true</code> if given point belongs to given side of the box,
		/// </returns>
		public static bool pointBelongToSide(java.awt.Rectangle rect, sbyte side, java.awt.Point point, int proximity)
		{
			// A null rectangle or point is treated as not lying on the side.
			if (rect == null || point == null)
			{
				return false;
			}
			// The sign of proximity is dropped, so -3 behaves the same as 3.
			proximity = Math.Abs(proximity);
			// distX and distY form the offset from the point to the nearest point of the side
			// segment; along the side's own axis the offset is zero while the point lies within
			// the side's extent.
			int distX, distY;
			switch (side)
			{
				
				case (sbyte) 18: 
					distX = rect.x - point.x;
					distY = 0;
					if (point.y < rect.y)
					{
						distY = rect.y - point.y;
					}
					else if (point.y > rect.y + rect.height)
					{
						distY = rect.y + rect.height - point.y;
					}
					break;
				
				case (sbyte) 14: 
					distX = rect.x + rect.width - point.x;
					distY = 0;
					if (point.y < rect.y)
					{
						distY = rect.y - point.y;
					}
					else if (point.y > rect.y + rect.height)
					{
						distY = rect.y + rect.height - point.y;
					}
					break;
				
				case (sbyte) 12: 
					distY = rect.y - point.y;
					distX = 0;
					if (point.x < rect.x)
					{
						distX = rect.x - point.x;
					}
					else if (point.x > rect.x + rect.width)
					{
						distX = rect.x + rect.width - point.x;
					}
					break;
				
				case (sbyte) 16: 
					distY = rect.y + rect.height - point.y;
					distX = 0;
					if (point.x < rect.x)
					{
						distX = rect.x - point.x;
					}
					else if (point.x > rect.x + rect.width)
					{
						distX = rect.x + rect.width - point.x;
					}
					break;
				
				default: 
					return false;
				
			}
			// With proximity 0 only an exact hit on the side passes. For the left side of box
			// (0,0,10,10), point (3,14) gives offset (-3,-4), which passes for proximity 5 or
			// more.
			return GraphicalUtil.length(distX, distY) <= proximity ? true : false;
		}
		
		/// <summary>
		/// Checks whether specified point lies at specified rectangle.
		/// </summary>
		/// <param name="rect"> the rectangle. </param>
		/// <param name="point"> the poit. </param>
		/// <returns> <code>true</code> if point is located at the rectangle
		/// and <code>false</code> if point is out of the rectangle.
		/// </returns>
		public static bool pointBelongToRectangle(java.awt.Rectangle rect, java.awt.Point point)
		{
			if (point == null || rect == null)
				return false;
			// The test includes the edges: a point on the right or bottom edge counts as inside.
			return (point.x >= rect.x) && (point.x <= rect.x + rect.width) && (point.y >= rect.y) && (point.y <= rect.y + rect.height);
		}
		
		/// <summary>
		/// Returns distance between specified point and specified side of specified box.
		/// </summary>
		/// <param name="rect"> specified box. </param>
		/// <param name="side"> specified side of the box. </param>
		/// <param name="point"> specified point. </param>
		/// <returns> distance between the side and point or <code>0</code>
		/// if the side is incorrect.
		/// </returns>
		public static int calculateDistance(java.awt.Rectangle rect, sbyte side, java.awt.Point point)
		{
			// This measures only the distance perpendicular to the side's line, ignoring where the
			// point lies along the side; a null point throws.
			switch (side)
			{
				
				case (sbyte) 18:  return Math.Abs(rect.x - point.x);
				
				case (sbyte) 12:  return Math.Abs(rect.y - point.y);
				
				case (sbyte) 14:  return Math.Abs((rect.x + rect.width) - point.x);
				
				case (sbyte) 16:  return Math.Abs((rect.y + rect.height) - point.y);
				
				default:  return 0;
				
			}
		}
		
		///////////////////////////////////////////////////////////////////////
		// Boxes 
		///////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Joins two boxes in one. Result one is searched for so, that
		/// its borders (sides) are interns with borders of both param one.
		/// </summary>
		/// <param name="r1"> first reference rectangle. </param>
		/// <param name="r2"> second reference rectangle. </param>
		/// <param name="result"> object to store resulting rect in. </param>
		public static void  joinBoxes(java.awt.Rectangle r1, java.awt.Rectangle r2, java.awt.Rectangle result)
		{
			// With any null argument the method returns silently and leaves result unchanged.
			if (r1 == null || r2 == null || result == null)
			{
				return ;
			}
			// The result is the bounding box of both rectangles; (0,0,10,10) joined with
			// (20,5,5,5) gives (0,0,25,10).
			int minx = Math.Min(r1.x, r2.x);
			int miny = Math.Min(r1.y, r2.y);
			int maxx = Math.Max(r1.x + r1.width, r2.x + r2.width);
			int maxy = Math.Max(r1.y + r1.height, r2.y + r2.height);
			result.x = minx;
			result.y = miny;
			result.width = maxx - minx;
			result.height = maxy - miny;
			return ;
		}
		
		/// <summary>
		/// Joins list of boxes in one. Result one is
		/// so, that its borders (sides) does not intersect with any of the boxes borders
		/// and is minimal 
		/// </summary>
		/// <param name="rects"> list of boxes to join. Each value in the list must be of
		/// type <code>Rectangle</code>.
		/// </param>
		/// <returns> new <code>Rectangle</code> box calculated baesd on rectangles in <code>rects</code>.
		/// </returns>
		public static java.awt.Rectangle joinBoxes(ArrayList rects)
		{
			// A null or empty list yields null rather than an empty rectangle.
			if (rects == null || rects.size() == 0)
				return null;
			java.awt.Rectangle rect;
			int minx = System.Int32.MaxValue;
			int miny = System.Int32.MaxValue;
			int maxx = System.Int32.MinValue;
			int maxy = System.Int32.MinValue;
			for (java.util.Iterator it = rects.iterator(); it.hasNext(); )
			{
				// Every element is cast to Rectangle, so any other type in the list throws.
				rect = (java.awt.Rectangle) it.next();
				minx = Math.Min(minx, rect.x);
				miny = Math.Min(miny, rect.y);
				maxx = Math.Max(maxx, rect.x + rect.width);
				maxy = Math.Max(maxy, rect.y + rect.height);
			}
			return new java.awt.Rectangle(minx, miny, maxx - minx, maxy - miny);
		}
		
		/// <summary>
		/// Calculates the box that covers all the points from <code>points</code>(result box contains all
		/// the points in <code>points</code> and doesn't contains any other point).
		/// </summary>
		/// <param name="points"> list of points to join, each value in list must be <code>Point</code>. </param>
		/// <returns> <code>Rectangle</code> that occupate all the points 
		/// from <code>points</code> without any other space.
		/// </returns>
		public static java.awt.Rectangle getCoverBox(ArrayList points)
		{
			// A null or empty list yields null.
			if (points == null || points.size() == 0)
				return null;
			java.awt.Point point;
			int minx = System.Int32.MaxValue;
			int miny = System.Int32.MaxValue;
			int maxx = System.Int32.MinValue;
			int maxy = System.Int32.MinValue;
			for (int i = 0; i < points.size(); i++)
			{
				point = (java.awt.Point) points.get(i);
				minx = Math.Min(point.x, minx);
				miny = Math.Min(point.y, miny);
				maxx = Math.Max(point.x, maxx);
				maxy = Math.Max(point.y, maxy);
			}
			// Points at the extremes lie on the result's edges; if all points share an x value the
			// width is 0.
			return new java.awt.Rectangle(minx, miny, maxx - minx, maxy - miny);
		}
		
		/// <summary>
		/// Calculates the rectangle that contains both points from arguments. 
		/// </summary>
		/// <param name="first"> first point. </param>
		/// <param name="second"> second point. </param>
		/// <returns> <code>Rectangle</code> that occupate all the points 
		/// from arguments without any other space (result box contains all
		/// the points in params and doesn't contain any other point).
		/// </returns>
		public static java.awt.Rectangle getCoverBox(java.awt.Point first, java.awt.Point second)
		{
			if (first == null || second == null)
			{
				return null;
			}
			int minx = Math.Min(first.x, second.x);
			int miny = Math.Min(first.y, second.y);
			int maxx = Math.Max(first.x, second.x);
			int maxy = Math.Max(first.y, second.y);
			// The points may be given in any order; (5,1) and (2,4) give (2,1,3,3).
			return new java.awt.Rectangle(minx, miny, maxx - minx, maxy - miny);
		}
		
		/// <summary>
		/// Identifies intersection of two boxes.
		/// </summary>
		/// <param name="r1"> first box. </param>
		/// <param name="r2"> second box. </param>
		/// <returns> <code>true</code> if boxes intersect and <code>false</code>
		/// otherwise (also returns <code>false</code> if any box refernce is <code>null</code>).
		/// </returns>
		public static bool boxesIntersect(java.awt.Rectangle r1, java.awt.Rectangle r2)
		{
			if (r1 == null || r2 == null)
			{
				return false;
			}
			// Strict greater-than means boxes that only touch along an edge or at a corner count
			// as intersecting.
			if (Math.Max(r1.x, r2.x) > Math.Min(r1.x + r1.width, r2.x + r2.width) || Math.Max(r1.y, r2.y) > Math.Min(r1.y + r1.height, r2.y + r2.height))
			{
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// Identifies whether second rectangle lies in the first one.
		/// </summary>
		/// <param name="outerRect"> box to check whether it contains other. </param>
		/// <param name="innerRect"> box to check whether it is contained in another. </param>
		/// <returns> <code>true</code> if <code>innerRect</code> is located in 
		/// <code>outerRect</code> and <code>false</code> in another way. Wrong params
		/// produce <code>false</code>.
		/// </returns>
		public static bool boxLiesInBox(java.awt.Rectangle outerRect, java.awt.Rectangle innerRect)
		{
			if (outerRect == null || innerRect == null)
			{
				return false;
			}
			// Every edge of innerRect must lie within outerRect's range, inclusive, so identical
			// boxes lie in each other.
			if (innerRect.x < outerRect.x || innerRect.x > outerRect.x + outerRect.width || innerRect.x + innerRect.width < outerRect.x || innerRect.x + innerRect.width > outerRect.x + outerRect.width || innerRect.y < outerRect.y || innerRect.y > outerRect.y + outerRect.height || innerRect.y + innerRect.height < outerRect.y || innerRect.y + innerRect.height > outerRect.y + outerRect.height)
			{
				return false;
			}
			return true;
		}
		
		///////////////////////////////////////////////////
		// Iteratiaons 
		///////////////////////////////////////////////////
		/// <summary>
		/// Returns itetator over box's corners and sides. Values retrieved by
		/// <code>next()</code> are of type Byte. The order of iterating
		/// is defined in <code>order</code> parameter and equals to one of follows:
		/// 
		/// <ul>
		/// <li> "clockwise" order defined by constant <code>CLOCKWISE_ORDER</code>, that
		/// is <code>LEFT_TOP_CORNER</code>, <code>TOP_SIDE</code>, <code>RIGHT_TOP_CORNER</code>,
		/// <code>RIGHT_SIDE</code>, <code>RIGHT_BOTTOM_CORNER</code>, <code>BOTTOM_SIDE</code>,
		/// <code>LEFT_BOTTOM_CORNER</code>, <code>LEFT_SIDE</code>.</li>
		/// <li>"counterclockwise" order (any other value of <code>order</code>, e.g.
		/// <code>BoxInfo.COUNTERCLOCKWISE_ORDER</code>). In this case
		/// the order of iterating is the reverse one, starting with <code>LEFT_SIDE</code>
		/// and ending with <code>LEFT_TOP_CORNER</code>.</li>
		/// </ul>
		/// </summary>
		/// <param name="order"> value of horder. </param>
		/// <returns> iterator over corners and sides of a box.
		/// </returns>
		/// <seealso cref="CLOCKWISE_ORDER">CLOCKWISE_ORDER</seealso>
		/// <seealso cref="COUNTERCLOCKWISE_ORDER">COUNTERCLOCKWISE_ORDER</seealso>
		public static java.util.Iterator boxElements(bool order)
		{
			// Any value other than CLOCKWISE_ORDER selects the counterclockwise iterator.
			if (order == BoxInfo.CLOCKWISE_ORDER)
			{
				return new ClockwiseElementIterator();
			}
			else
			{
				return new CounterclockwiseElementIterator();
			}
		}
		
		///////////////////////////////////////////////////////////////////////
		// Dividing borders 
		///////////////////////////////////////////////////////////////////////
		
		
		/// <summary>
		/// Checks whether specified side is vertical i.e. lies on line paralell
		/// to <code>y</code> axis, as defined in java.awt.<code>Rectangle</code>.
		/// <code>RIGHT_SIDE</code>, <code>LEFT_SIDE</code>,
		/// <code>TOP_SIDE</code>, <code>BOTTOM_SIDE</code>.
		/// </summary>
		/// <param name="side"> the value of side. </param>
		/// <returns> <code>true</code> if side is vertical (line where side lies is 
		/// paralell to <code>y</code> axis) and <code>false</code> otherwise.
		/// </returns>
		public static bool sideIsVertical(sbyte side)
		{
			// Left and right are the vertical sides.
			return ((side == (sbyte) 18) || (side == (sbyte) 14))?true:false;
		}
		
		/// <summary>
		/// Checks whether specified side is horizontal i.e. lies on line paralell
		/// to <code>x</code> axis, as defined in java.awt.<code>Rectangle</code>.
		/// <code>RIGHT_SIDE</code>, <code>LEFT_SIDE</code>,
		/// <code>TOP_SIDE</code>, <code>BOTTOM_SIDE</code>.
		/// </summary>
		/// <param name="side"> the value of side. </param>
		/// <returns> <code>true</code> if side is horizontal (line where side lies is 
		/// paralell to <code>x</code> axis) and <code>false</code> otherwise.
		/// </returns>
		public static bool sideIsHorizontal(sbyte side)
		{
			return ((side == (sbyte) 12) || (side == (sbyte) 16))?true:false;
		}
		
		/// <summary>
		/// Checks whether specified corner is first diagonal i.e. lies on line paralell
		/// to line y = x, as defined in java.awt.<code>Rectangle</code>.
		/// </summary>
		/// <param name="corner"> the value of corner. </param>
		/// <returns> <code>true</code> if corner is first diagonal (line where corner lies is 
		/// paralell to line <code>y = x</code>) and <code>false</code> otherwise.)
		/// </returns>
		public static bool cornerIsFirstDiagonal(sbyte corner)
		{
			// Left-top and right-bottom form the first pair; the other two corners answer
			// cornerIsSecondDiagonal.
			return ((corner == (sbyte) 11) || (corner == (sbyte) 15))?true:false;
		}

		/// <summary>
		/// Checks whether specified corner is second diagonal i.e. lies on line paralell
		/// to <code>y = -x</code>, as defined in java.awt.<code>Rectangle</code>.
		/// </summary>
		/// <param name="corner"> the value of corner. </param>
		/// <returns> <code>true</code> if corner is second diagonal (line where corner lies is 
		/// paralell to line <code>y = -x</code>) and <code>false</code> otherwise.)
		/// </returns>
		public static bool cornerIsSecondDiagonal(sbyte corner)
		{
			return ((corner == (sbyte) 17) || (corner == (sbyte) 13))?true:false;
		}
		
		///////////////////////////////////////////////////////////////////////
		// Tools 
		///////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Returns constant coordinate value of the point. Coordinte is specifies
		/// by boolean value <code>Coordinate</code>. If coordinate is set to 
		/// <code>X_COORDINATE</code> then <code>x</code> coordinate is retrieved.
		/// Otherwise <code>y</code> coordinate is returned.
		/// </summary>
		/// <param name="point"> any correct <code>Point</code> instance. </param>
		/// <param name="coordinate"> boolean value that specifies coordinate axis (<code>BoxInfo.X_COORDINATE</code>
		/// or <code>BoxInfo.Y_COORDINATE</code>).
		/// </param>
		/// <returns> <code>Integer.MIN_VALUE</code> if any param value is incorrect.
		/// If point specified represents <code>(x, y)</code> point and 
		/// <code>coordinate = BoxInfo.X_COORDINATE</code> <code>x</code> is
		/// returned, if <code>coordinate = BoxInfo.Y_COORDINATE</code>
		/// <code>y</code> is returned.
		/// </returns>
		/// <seealso cref="X_COORDINATE">X_COORDINATE</seealso>
		/// <seealso cref="Y_COORDINATE">Y_COORDINATE</seealso>
		public static int getPointCoordinate(java.awt.Point point, bool coordinate)
		{
			// A null point yields Int32.MinValue, which callers must treat as no value.
			if (point == null)
			{
				return System.Int32.MinValue;
			}
			else if (coordinate == BoxInfo.X_COORDINATE)
			{
				return point.x;
			}
			else
			{
				return point.y;
			}
		}
		
		/// <summary>
		/// Returns constant coordinate value of the point. Coordinte is specifies
		/// by boolean value <code>Coordinate</code>. If coordinate is set to 
		/// <code>X_COORDINATE</code> then <code>x</code> parameter is retrieved.
		/// Otherwise <code>y</code> parameter is returned.
		/// </summary>
		/// <param name="x"> <code>x</code> coordinate of the point. </param>
		/// <param name="y"> <code>y</code> coordinate of the point. </param>
		/// <param name="coordinate"> boolean value that specifies coordinate axis (<code>BoxInfo.X_COORDINATE</code>
		/// or <code>BoxInfo.Y_COORDINATE</code>).
		/// </param>
		/// <returns> if coordinate is set to 
		/// <code>X_COORDINATE</code> then <code>x</code> parameter is retrieved.
		/// Otherwise <code>y</code> parameter is returned.
		/// </returns>
		/// <seealso cref="X_COORDINATE">X_COORDINATE</seealso>
		/// <seealso cref="Y_COORDINATE">Y_COORDINATE</seealso>
		public static int getPointCoordinate(int x, int y, bool coordinate)
		{
			if (coordinate == BoxInfo.X_COORDINATE)
			{
				return x;
			}
			else
			{
				return y;
			}
		}

		/// <summary>
		/// Calculates intersection of two rectangles.
		/// </summary>
		/// <param name="r1"> first rectangle. </param>
		/// <param name="r2"> second rectangle. </param>
		/// <returns> rectangle that represents intersection of two <code>r1</code> and
		/// <code>r2</code>, <code>null</code> if the rectangles don't intersect.
		/// </returns>
		public static java.awt.Rectangle getBoxesIntersection(java.awt.Rectangle r1, java.awt.Rectangle r2)
		{
			// No null check is made here, unlike boxesIntersect, so null rectangles throw.
			int maxX = Math.Max(r1.x, r2.x);
			int minX = Math.Min(r1.x + r1.width, r2.x + r2.width);
			// Touching boxes give a zero-width or zero-height rectangle, not null; (0,0,10,10) and
			// (10,0,5,5) give (10,0,0,5).
			if (maxX > minX)
			{
				return null;
			}
			else
			{
				int maxY = Math.Max(r1.y, r2.y);
				int minY = Math.Min(r1.y + r1.height, r2.y + r2.height);
				return (maxY > minY)?null:new java.awt.Rectangle(maxX, maxY, minX - maxX, minY - maxY);
			}
		}
		
		/// <summary>
		/// Calculates intersection by x axis of two box. Intersection is
		/// return as one dimensional box(straight line).
		/// </summary>
		/// <param name="r1"> first rectangle. </param>
		/// <param name="r2"> second rectangle. </param>
		/// <returns> one dimensional box that represents intersection of two <code>r1</code> and
		/// <code>r2</code>, <code>null</code> if the rectangles don't intersect.
		/// </returns>
		public static LineSegment getBoxesXIntersection(java.awt.Rectangle r1, java.awt.Rectangle r2)
		{
			int maxX = Math.Max(r1.x, r2.x);
			int minX = Math.Min(r1.x + r1.width, r2.x + r2.width);
			// Touching ranges give a zero-length segment; disjoint ranges give null.
			return (maxX > minX)?null:new LineSegment((float) maxX, (float) minX);
		}
		
		/// <summary>
		/// Calculates intersection by y axis of two box. Intersection is
		/// return as one dimensional box(straight line).
		/// </summary>
		/// <param name="r1"> first rectangle. </param>
		/// <param name="r2"> second rectangle. </param>
		/// <returns> one dimensional box that represents intersection of two <code>r1</code> and
		/// <code>r2</code>, <code>null</code> if the rectangles don't intersect.
		/// </returns>
		public static LineSegment getBoxesYIntersection(java.awt.Rectangle r1, java.awt.Rectangle r2)
		{
			int maxY = Math.Max(r1.y, r2.y);
			int minY = Math.Min(r1.y + r1.height, r2.y + r2.height);
			return (maxY > minY)?null:new LineSegment((float) maxY, (float) minY);
		}



		/// <summary>
		/// Places boxes left to right in rows, ordered by the index array returned by Sorter.sort
		/// over the heights, and returns a top-left location per input index. Non-positive
		/// areaPropertion is replaced with 1.0.
		/// </summary>
		public static java.awt.Point[] packBoxes(java.awt.Dimension[] sizes, int gap, double areaPropertion)
		{
			if (areaPropertion <= 0.0)
			{
				areaPropertion = 1.0;
			}
			if (sizes == null)
			{
				return null;
			}
			if (sizes.Length == 0)
			{
				return new java.awt.Point[0];
			}
			
			// Store location for each size element
			// (index=1 corresponds to the location of sizes[1])
			java.awt.Point[] locations = new java.awt.Point[sizes.Length];
				
			// Compute average(mediana) height of the packed rectangles
			int[] heights = new int[sizes.Length]; 
			int sumWidth = 0;
			for (int i = 0; i < sizes.Length; i++)
			{
				heights[i] = sizes[i].height;
				sumWidth += sizes[i].width;
			}
			int[] indexes = Sorter.sort((System.Object[])sizes, heights);
			// Estimates a typical height as the mean of the first, last and middle entries in
			// sorted order; heights 10, 20 and 90 give 40.
			int medianHeight = (sizes[indexes[0]].height + sizes[indexes[indexes.Length - 1]].height + sizes[indexes[indexes.Length/2]].height) / 3;
		
				
			// Estimate tha row width
			int rowWidth = sumWidth / Math.Max((int)((System.Math.Sqrt((double) sumWidth / (areaPropertion * medianHeight)))), 1);
				
			// Place all rectngles in apprepriate order
			int currentPackWidth = gap;
			// gap is also the margin before the first row and the first column.
			int currentPackHeight = gap;
			int currentPackLineWidth = 0;
			int currentPackLineHeight = 0;
			for (int k = 0; k < indexes.Length; k++)
			{
				// The row width is checked before a box is placed, so a row may extend past
				// rowWidth by up to one box; gaps are not counted in the line width.
				if (currentPackLineWidth > rowWidth)
				{
					currentPackWidth = gap;
					// The next row starts below the tallest box in the previous row plus the gap.
					currentPackHeight += currentPackLineHeight + gap;
					currentPackLineWidth = 0;
					currentPackLineHeight = 0;
				}
				int temp = indexes[k];
				java.awt.Dimension element = sizes[temp];
				// The location is stored at the box's original index, so the output lines up with
				// sizes rather than with the sorted order.
				locations[temp] = new java.awt.Point(currentPackWidth, currentPackHeight);
				currentPackLineWidth += element.width;
				currentPackLineHeight = Math.Max(currentPackLineHeight, element.height);
				currentPackWidth += element.width + gap;
			}
			return locations;
		}

		/// <summary>
		/// Iterates over box's sides: left, top, right, bottom.
		/// </summary>
		public class SideIterator : java.util.Iterator
		{
			private sbyte currentSide;

			public SideIterator()
			{
				currentSide = LEFT_SIDE;
			}

			public virtual object next()
			{
				sbyte side = currentSide;
				moveToNextSide();
				return new java.lang.Byte(side);
			}

			public virtual bool hasNext()
			{
				// COMMON_WRONG marks the end, reached after BOTTOM_SIDE.
				return currentSide != COMMON_WRONG;
			}

			public virtual void remove()
			{
				// remove does not delete anything; it only skips the next side.
				moveToNextSide();
			}

			private void moveToNextSide()
			{
				// A side value without a case leaves currentSide unchanged, but only the four
				// listed values are ever assigned here.
				switch (currentSide)
				{
					case LEFT_SIDE:
						currentSide = TOP_SIDE;
						break;
					case TOP_SIDE:
						currentSide = RIGHT_SIDE;
						break;
					case RIGHT_SIDE:
						currentSide = BOTTOM_SIDE;
						break;
					case BOTTOM_SIDE:
						currentSide = COMMON_WRONG;
						break;
				}
			}
		}

		/// <summary>
		/// Iterates over box's corners and sides in clockwise order,
		/// starting with the left top corner.
		/// </summary>
		public class ClockwiseElementIterator : java.util.Iterator
		{
			private sbyte currentElement;

			public ClockwiseElementIterator()
			{
				currentElement = LEFT_TOP_CORNER;
			}

			public virtual void remove()
			{
				// remove only skips the next element.
				currentElement++;
			}

			public virtual bool hasNext()
			{
				// Walking through the consecutive values 11 to 18 gives corners and sides in
				// clockwise order, because corners are odd and sides even; changing the constant
				// values breaks this.
				return currentElement <= LEFT_SIDE;
			}

			public virtual object next()
			{
				java.lang.Byte element = new java.lang.Byte(currentElement);
				currentElement++;
				return element;
			}
		}

		/// <summary>
		/// Iterates over box's corners and sides in counterclockwise order,
		/// starting with the left side.
		/// </summary>
		public class CounterclockwiseElementIterator : java.util.Iterator
		{
			private sbyte currentElement;

			public CounterclockwiseElementIterator()
			{
				currentElement = LEFT_SIDE;
			}

			public virtual void remove()
			{
				// remove only skips the next element.
				currentElement--;
			}

			public virtual bool hasNext()
			{
				// Counts down from 18 to 11, the reverse of the clockwise sequence.
				return currentElement >= LEFT_TOP_CORNER;
			}

			public virtual object next()
			{
				java.lang.Byte element = new java.lang.Byte(currentElement);
				currentElement--;
				return element;
			}
		}
	}
}
