/*
 * Computes integer geometry for a layout step. It tests whether two shapes (points, segments,
 * axis-aligned Rectangles and rotated GRectangles) keep the configured spacing, and it moves a
 * point or segment along one of four axis directions until a spacing or crossing rule holds. Most
 * shift methods first map their inputs into a frame where the move lowers one coordinate. They
 * compute the target there, take one extra unit off, and map the result back with the same swap or
 * negation. The mayCombine dispatcher routes by runtime type and lets optional ignorers and a
 * crossing permitter override the geometric answer. Shared scratch shapes and a temporarily
 * swapped rectangle margin tie the calls to common instance state.
 */
using System;

namespace com.tormera.modules.impl.nlayout.alg.legacy.geometry
{
	public sealed partial class Geometer
	{
		/// <summary>
		/// Direction codes for the shift methods. UnknownDirection, or any value outside 1..4,
		/// reaches the default branch of every direction switch here and throws a RuntimeException.
		/// </summary>
		public const int UnknownDirection = 0;
		public const int UpDirection = 1;
		public const int DownDirection = 2;
		public const int LeftDirection = 3;
		public const int RightDirection = 4;
		/// <summary>
		/// Minimum distance between points and segments, and the radius used when a point is pushed
		/// away from another point or a line.
		/// </summary>
		int mnLinesSpace;
		/// <summary>
		/// Margin around axis-aligned Rectangles. Several mayCombine overloads overwrite it for the
		/// length of a call and put the saved value back before returning.
		/// </summary>
		int mnRectanglesSpace;
		int mnIconsSpace;
		/// <summary>
		/// Optional hooks, where null leaves the geometric rule alone. The permitter rules on
		/// crossing segments, and the two ignorers are consulted before and after the geometric
		/// check in mayCombine(Element, Element).
		/// </summary>
		CrossPermitter mcrossPermitter;
		ConflictIgnorer mconflictIgnorerBefore;
		ConflictIgnorer mconflictIgnorerAfter;
		
		/// <summary>
		/// Copies the three spacings out of optioner as plain ints. The hooks start null, so
		/// segments may cross freely until a permitter is set.
		/// </summary>
		public Geometer(Optioner optioner)
		{
			mnLinesSpace = optioner.nLinesSpace;
			mnRectanglesSpace = optioner.nRectanglesSpace;
			mnIconsSpace = optioner.nIconsSpace;
			mcrossPermitter = null;
			mconflictIgnorerBefore = null;
			mconflictIgnorerAfter = null;
			// Scratch shapes that the shift and combine methods overwrite on each use, so a value
			// left in one lasts only until the next call that sets it.
			mPoint = new Point(0, 0, null);
			mLine = new Line(0, 0, 0, 0, null);
			mRectangle = new Rectangle(0, 0, 0, 0, null);
			mGRectangle = new GRectangle(0, 0, 0, 0, 0, 0, null);
		}
		
		public void setCrossPermitter(CrossPermitter crossPermitter)
		{
			mcrossPermitter = crossPermitter;
		}
		
		public CrossPermitter getCrossPermitter()
		{
			return mcrossPermitter;
		}
		
		public void setConflictIgnorerBefore(ConflictIgnorer conflictIgnorer)
		{
			mconflictIgnorerBefore = conflictIgnorer;
		}
		
		public ConflictIgnorer getConflictIgnorerBefore()
		{
			return mconflictIgnorerBefore;
		}
		
		public void setConflictIgnorerAfter(ConflictIgnorer conflictIgnorer)
		{
			mconflictIgnorerAfter = conflictIgnorer;
		}
		
		public ConflictIgnorer getConflictIgnorerAfter()
		{
			return mconflictIgnorerAfter;
		}

		/// <summary>
		/// Moves p1 along the axis so that segment p1-p2 passes outside rect widened by
		/// mnRectanglesSpace, with p2 held fixed. Only p1's along-axis coordinate changes. A
		/// CannotShiftException means the needed position is not before p1's current one.
		/// </summary>
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;com/tormera/modules/impl/nlayout/alg/legacy/geometry/CannotShiftException;")]
		public void shiftOnePointForOK(Point p1, Point p2, Rectangle rect, int direction)
		{
			int down, right, x2, y2, low, left, up, y_new;
			// Frame mapping: down is p1's coordinate across the shift axis, right is its
			// coordinate along it, and x2,y2 is p2 in the same frame. Down and Right negate the
			// along-axis values so that moving toward them also lowers the number, and Left and
			// Right swap x and y.
			switch (direction)
			{
				
				case UpDirection: 
					down = p1.x;
					right = p1.y;
					x2 = p2.x;
					y2 = p2.y;
					// In the frame, low is the widened box's near edge, which p1 must end up
					// before, and left and up are its two side edges across the axis.
					low = rect.getTop() - mnRectanglesSpace;
					left = rect.getLeft() - mnRectanglesSpace;
					up = rect.getRight() + mnRectanglesSpace;
					break;
				
				case DownDirection: 
					down = p1.x;
					right = - p1.y;
					x2 = p2.x;
					y2 = - p2.y;
					low = - rect.getBottom() - mnRectanglesSpace;
					left = rect.getLeft() - mnRectanglesSpace;
					up = rect.getRight() + mnRectanglesSpace;
					break;
				
				case LeftDirection: 
					down = p1.y;
					right = p1.x;
					x2 = p2.y;
					y2 = p2.x;
					low = rect.getLeft() - mnRectanglesSpace;
					left = rect.getTop() - mnRectanglesSpace;
					up = rect.getBottom() + mnRectanglesSpace;
					break;
				
				case RightDirection: 
					down = p1.y;
					right = - p1.x;
					x2 = p2.y;
					y2 = - p2.x;
					low = - rect.getRight() - mnRectanglesSpace;
					left = rect.getTop() - mnRectanglesSpace;
					up = rect.getBottom() + mnRectanglesSpace;
					break;
				
				default: 
					throw new java.lang.RuntimeException("GEOM001");
				
			}
			// When p1 lies beside the box, the line from p2 is aimed past the blocking corner and
			// read at p1's cross coordinate. Example (Up, margin 5, box 10..30 by 20..40): low is
			// 15 and left is 5. With p1 (0,50) and p2 (40,10), the line through (40,10) and (5,15)
			// at x 0 gives 10 + 200/35 = 15, so p1.y becomes 14.
			if (down <= left)
			{
				if (y2 <= low)
				{
					y_new = calculateIntersectionWithVertical(x2, y2, left, low, down);
				}
				else
				{
					y_new = calculateIntersectionWithVertical(x2, y2, up, low, down);
				}
			}
			else if (down >= up)
			{
				if (y2 <= low)
				{
					y_new = calculateIntersectionWithVertical(x2, y2, up, low, down);
				}
				else
				{
					y_new = calculateIntersectionWithVertical(x2, y2, left, low, down);
				}
			}
			else if (y2 > low)
			{
				// p1 is in front of the box. If p2 sits beside it, the segment aims past that
				// side's corner; otherwise p1 just goes to the near edge.
				if (x2 <= left)
				{
					y_new = calculateIntersectionWithVertical(x2, y2, left, low, down);
				}
				else if (x2 >= up)
				{
					y_new = calculateIntersectionWithVertical(x2, y2, up, low, down);
				}
				else
				{
					y_new = low;
				}
			}
			else
			{
				// p1 is in front of the box and p2 is already before the near edge, so reaching
				// that edge is enough.
				y_new = low;
			}
			// The extra unit puts the result strictly past the computed boundary.
			y_new += - 1;
			// The move may only go in the requested direction, so a target at or behind p1's
			// current position is rejected.
			if (y_new >= right)
			{
				throw new CannotShiftException();
			}
			// Undoes the frame mapping and writes only p1's along-axis coordinate. p2 and rect are
			// left as they were.
			switch (direction)
			{
				
				case UpDirection: 
					p1.y = y_new;
					break;
				
				case DownDirection: 
					p1.y = - y_new;
					break;
				
				case LeftDirection: 
					p1.x = y_new;
					break;
				
				case RightDirection: 
					p1.x = - y_new;
					break;
				}
		}

		/// <summary>
		/// Keeps a total margin of mnIconsSpace: the box is grown here by the difference of the two
		/// margins, and the delegate adds mnRectanglesSpace back. The box is built from
		/// calculateMaxWidth and calculateMaxHeight in the scratch mRectangle.
		/// </summary>
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;com/tormera/modules/impl/nlayout/alg/legacy/geometry/CannotShiftException;")]
		public void shiftOnePointForOK(Point p1, Point p2, GRectangle grect, int direction)
		{
			int space = mnIconsSpace - mnRectanglesSpace;
			mRectangle.set(grect.getLeft() - space, grect.getTop() - space, grect.calculateMaxWidth() + 2 * space, grect.calculateMaxHeight() + 2 * space, null);
			shiftOnePointForOK(p1, p2, mRectangle, direction);
		}

		/// <summary>
		/// Treats p3 as a square whose half-side after the delegate's margin is mnLinesSpace.
		/// Example: a lines space of 8 and a rectangle space of 3 give a 10 by 10 square starting
		/// at p3 minus 5, which the delegate widens by 3 on each side, for 8 in all.
		/// </summary>
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;com/tormera/modules/impl/nlayout/alg/legacy/geometry/CannotShiftException;")]
		public void shiftOnePointForOK(Point p1, Point p2, Point p3, int direction)
		{
			int space = mnLinesSpace - mnRectanglesSpace;
			mRectangle.set(p3.x - space, p3.y - space, 2 * space, 2 * space, null);
			shiftOnePointForOK(p1, p2, mRectangle, direction);
		}
		
		/// <summary>
		/// Moves p1 along the axis to mnLinesSpace from p2, on the lower side in the frame, using
		/// the half-chord ceil(sqrt(L² − d²)) for cross distance d. Example: L 10 and d 6 give
		/// sqrt(64) = 8, so p1 lands 8 before p2. No extra unit is taken here, and a target that is
		/// not before p1 throws GEOM003.
		/// </summary>
		public void shiftPointForOK(Point p1, Point p2, int direction)
		{
			int down, right, x2, y2, up;
			switch (direction)
			{
				
				case UpDirection: 
					down = p1.x;
					right = p1.y;
					x2 = p2.x;
					y2 = p2.y;
					break;
				
				case DownDirection: 
					down = p1.x;
					right = - p1.y;
					x2 = p2.x;
					y2 = - p2.y;
					break;
				
				case LeftDirection: 
					down = p1.y;
					right = p1.x;
					x2 = p2.y;
					y2 = p2.x;
					break;
				
				case RightDirection: 
					down = p1.y;
					right = - p1.x;
					x2 = p2.y;
					y2 = - p2.x;
					break;
				
				default: 
					throw new java.lang.RuntimeException("GEM002");
				
			}
			up = y2 - com.ms.vjsharp.util.Utilities.doubleToInt(System.Math.Ceiling(System.Math.Sqrt(mnLinesSpace * mnLinesSpace - (down - x2) * (down - x2))));
			if (up >= right)
			{
				throw new java.lang.RuntimeException("GEOM003");
			}
			switch (direction)
			{
				
				case UpDirection: 
					p1.y = up;
					break;
				
				case DownDirection: 
					p1.y = - up;
					break;
				
				case LeftDirection: 
					p1.x = up;
					break;
				
				case RightDirection: 
					p1.x = - up;
					break;
				}
		}
		
		/// <summary>
		/// Moves p along the axis until the segment is mnLinesSpace away, approaching from the
		/// lower side in the frame. Where the target is not before p, it prints a message and puts
		/// p one unit before its current place instead of throwing.
		/// </summary>
		public void shiftPointForOK(Point p, Line line, int direction)
		{
			int down, right, x1, y1, x2, y2, up, dx, dy, xmin, ymin, xmax, ymax, A;
			double l;
			switch (direction)
			{
				
				case UpDirection: 
					down = p.x;
					right = p.y;
					x1 = line.getX1();
					y1 = line.getY1();
					x2 = line.getX2();
					y2 = line.getY2();
					break;
				
				case DownDirection: 
					down = p.x;
					right = - p.y;
					x1 = line.getX1();
					y1 = - line.getY1();
					x2 = line.getX2();
					y2 = - line.getY2();
					break;
				
				case LeftDirection: 
					down = p.y;
					right = p.x;
					x1 = line.getY1();
					y1 = line.getX1();
					x2 = line.getY2();
					y2 = line.getX2();
					break;
				
				case RightDirection: 
					down = p.y;
					right = - p.x;
					x1 = line.getY1();
					y1 = - line.getX1();
					x2 = line.getY2();
					y2 = - line.getX2();
					break;
				
				default: 
					throw new java.lang.RuntimeException("GEOM004");
				
			}
			// A segment lying along the shift axis is handled like its end with the smaller y,
			// using the circle rule from the point-to-point shift.
			if (x1 == x2)
			{
				ymin = System.Math.Min(y1, y2);
				up = ymin - com.ms.vjsharp.util.Utilities.doubleToInt(System.Math.Ceiling(System.Math.Sqrt(mnLinesSpace * mnLinesSpace - (down - x1) * (down - x1))));
			}
			else
			{
				if (x1 < x2)
				{
					xmin = x1;
					ymin = y1;
					xmax = x2;
					ymax = y2;
				}
				else
				{
					xmin = x2;
					ymin = y2;
					xmax = x1;
					ymax = y1;
				}
				// A and B offset the sorted segment by mnLinesSpace along its normal, toward
				// smaller frame y. Example: for segment (0,20)-(100,20) with L 10, dx is −100, dy
				// is 0 and l is 0.1, so A is 0 and B is −10, and the copy runs at y 10.
				dx = xmin - xmax;
				dy = ymin - ymax;
				l = mnLinesSpace / (System.Math.Sqrt(dx * dx + dy * dy));
				A = - (int) java.lang.Math.round(l * dy);
				int B = com.ms.vjsharp.util.Utilities.doubleToInt(System.Math.Floor(l * dx));
				int x1_new = xmin + A;
				int y1_new = ymin + B;
				int x2_new = xmax + A;
				int y2_new = ymax + B;
				// Past either end of the offset copy, the circle around that endpoint applies.
				// Between the ends, p goes one unit before the copy and the common step below
				// takes one more; for the example above, p at x 50 gets y 8.
				if (down < x1_new)
				{
					up = ymin - com.ms.vjsharp.util.Utilities.doubleToInt(System.Math.Ceiling(System.Math.Sqrt(mnLinesSpace * mnLinesSpace - (down - xmin) * (down - xmin))));
				}
				else if (down > x2_new)
				{
					up = ymax - com.ms.vjsharp.util.Utilities.doubleToInt(System.Math.Ceiling(System.Math.Sqrt(mnLinesSpace * mnLinesSpace - (down - xmax) * (down - xmax))));
				}
				else
				{
					up = calculateIntersectionWithVertical(x1_new, y1_new, x2_new, y2_new, down) - 1;
				}
			}
			up += - 1;
			// A target that is not before p still moves p by one unit in the requested direction
			// rather than being refused.
			if (up >= right)
			{
				System.Console.Out.WriteLine("Cannot resolve shift: " + up + " " + right);
				up = right - 1;
			}
			switch (direction)
			{
				
				case UpDirection: 
					p.y = up;
					break;
				
				case DownDirection: 
					p.y = - up;
					break;
				
				case LeftDirection: 
					p.x = up;
					break;
				
				case RightDirection: 
					p.x = - up;
					break;
				}
		}
		
		/// <summary>
		/// Places p exactly mnIconsSpace outside the GRectangle edge that faces the move, with no
		/// frame mapping or extra unit. If p is already at or past that line there is nothing to
		/// move, and a RuntimeException is thrown.
		/// </summary>
		public void shiftPointForOK(Point p, GRectangle grect, int direction)
		{
			int xmin, ymin;
			switch (direction)
			{
				
				case UpDirection: 
					ymin = grect.getTop() - mnIconsSpace;
					if (p.y <= ymin)
					{
						throw new java.lang.RuntimeException("GEOM005");
					}
					p.y = ymin;
					break;
				
				case DownDirection: 
					ymin = grect.getBottom() + mnIconsSpace;
					if (p.y >= ymin)
					{
						throw new java.lang.RuntimeException("GEOM006");
					}
					p.y = ymin;
					break;
				
				case LeftDirection: 
					xmin = grect.getLeft() - mnIconsSpace;
					if (p.x <= xmin)
					{
						throw new java.lang.RuntimeException("GEOM007");
					}
					p.x = xmin;
					break;
				
				case RightDirection: 
					xmin = grect.getRight() + mnIconsSpace;
					if (p.x >= xmin)
					{
						throw new java.lang.RuntimeException("GEOM008");
					}
					p.x = xmin;
					break;
				
				default: 
					throw new java.lang.RuntimeException("GEOM009");
				
			}
		}

		/// <summary>
		/// Moves p1 along the axis so that segment p1-p2 stops crossing line, with p2 fixed. It
		/// throws CannotShiftException when p2, inside the line's span, already lies at or before
		/// the line, or when the target is not before p1.
		/// </summary>
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;com/tormera/modules/impl/nlayout/alg/legacy/geometry/CannotShiftException;")]
		public void shiftOnePointForNotCross(Point p1, Point p2, Line line, int direction)
		{
			int down, right, x2, y2, x1, y1, x3, y3, up, xmin, ymin, xmax, ymax;
			switch (direction)
			{
				
				case UpDirection: 
					down = p1.x;
					right = p1.y;
					x2 = p2.x;
					y2 = p2.y;
					x1 = line.getX1();
					y1 = line.getY1();
					x3 = line.getX2();
					y3 = line.getY2();
					break;
				
				case DownDirection: 
					down = p1.x;
					right = - p1.y;
					x2 = p2.x;
					y2 = - p2.y;
					x1 = line.getX1();
					y1 = - line.getY1();
					x3 = line.getX2();
					y3 = - line.getY2();
					break;
				
				case LeftDirection: 
					down = p1.y;
					right = p1.x;
					x2 = p2.y;
					y2 = p2.x;
					x1 = line.getY1();
					y1 = line.getX1();
					x3 = line.getY2();
					y3 = line.getX2();
					break;
				
				case RightDirection: 
					down = p1.y;
					right = - p1.x;
					x2 = p2.y;
					y2 = - p2.x;
					x1 = line.getY1();
					y1 = - line.getX1();
					x3 = line.getY2();
					y3 = - line.getX2();
					break;
				
				default: 
					throw new java.lang.RuntimeException("GEOM010");
				
			}
			// With the line lying along the axis, p1 takes the line's nearer end directly when it
			// shares p2's cross coordinate. Otherwise the segment from p2 is aimed past that end.
			if (x1 == x3)
			{
				ymin = System.Math.Min(y1, y3);
				if (down == x2)
				{
					up = ymin;
				}
				else
				{
					up = calculateIntersectionWithVertical(x2, y2, x1, ymin, down);
				}
			}
			else
			{
				if (x1 < x3)
				{
					xmin = x1;
					ymin = y1;
					xmax = x3;
					ymax = y3;
				}
				else
				{
					xmin = x3;
					ymin = y3;
					xmax = x1;
					ymax = y1;
				}
				if (xmin <= x2 && x2 <= xmax)
				{
					int y2ance = calculateIntersectionWithVertical(x1, y1, x3, y3, x2);
					if (y2ance <= y2)
					{
						throw new CannotShiftException();
					}
				}
				// MaxValue stands for the case where p1's cross coordinate is outside the line's
				// span, which forces the endpoint search below. Inside the span, up is the line's
				// height at p1.
				up = System.Int32.MaxValue;
				if (xmin <= down && down <= xmax)
				{
					up = calculateIntersectionWithVertical(x1, y1, x3, y3, down);
				}
				// If the line does not lie before p1, the segment from p2 is aimed past an
				// endpoint. That is the near one when p1 and p2 straddle an end; otherwise it is
				// the end chosen by comparing the current p1-p2 line at x1 with y1.
				if (up > right)
				{
					if (down < xmin && x2 <= xmax || x2 < xmin && down <= xmax)
					{
						up = calculateIntersectionWithVertical(x2, y2, xmin, ymin, down);
					}
					else if (down > xmax && x2 >= xmin || x2 > xmax && down >= xmin)
					{
						up = calculateIntersectionWithVertical(x2, y2, xmax, ymax, down);
					}
					else
					{
						int y3ance = calculateIntersectionWithVertical(down, right, x2, y2, x1);
						if (y3ance >= y1)
						{
							up = calculateIntersectionWithVertical(x2, y2, x1, y1, down);
						}
						else
						{
							up = calculateIntersectionWithVertical(x2, y2, x3, y3, down);
						}
					}
				}
			}
			up += - 1;
			if (up >= right)
			{
				throw new CannotShiftException();
			}
			switch (direction)
			{
				
				case UpDirection: 
					p1.y = up;
					break;
				
				case DownDirection: 
					p1.y = - up;
					break;
				
				case LeftDirection: 
					p1.x = up;
					break;
				
				case RightDirection: 
					p1.x = - up;
					break;
				}
		}
		
		/// <summary>
		/// Moves the line instead of p, giving the same relative result as pushing p. A copy of p
		/// in the scratch mPoint is pushed the opposite way, and the line then shifts by the
		/// negated displacement. Example: for Up, a copy moved 7 toward larger y shifts the line by
		/// (0, −7). p itself is not modified.
		/// </summary>
		public void shiftLineForOK(Line line, Point p, int direction)
		{
			int direction2;
			switch (direction)
			{
				
				case UpDirection: 
					direction2 = DownDirection;
					break;
				
				case DownDirection: 
					direction2 = UpDirection;
					break;
				
				case LeftDirection: 
					direction2 = RightDirection;
					break;
				
				case RightDirection: 
					direction2 = LeftDirection;
					break;
				
				default: 
					throw new java.lang.RuntimeException("GEOM011");
				
			}
			mPoint.set(p.x, p.y, null);
			shiftPointForOK(mPoint, line, direction2);
			int dx = mPoint.x - p.x;
			int dy = mPoint.y - p.y;
			line.shift(- dx, - dy);
		}
		
		/// <summary>
		/// Shifts the whole of l1 along the axis until it lies before l2 in the requested
		/// direction. In the frame, l1 runs from (down, right) to (x1, y1) and l2 from (x2, y2) to
		/// (x3, y3). up is the along-axis offset and must come out negative.
		/// </summary>
		public void shiftLineForNotCross(Line l1, Line l2, int direction)
		{
			int down, right, x1, y1, x2, y2, x3, y3, x4, y4, up, x_busy, y_busy;
			int xmin, ymin, xmax, ymax;
			int A, k, x_far, y_far;
			switch (direction)
			{
				
				case UpDirection: 
					down = l1.getX1();
					right = l1.getY1();
					x1 = l1.getX2();
					y1 = l1.getY2();
					x2 = l2.getX1();
					y2 = l2.getY1();
					x3 = l2.getX2();
					y3 = l2.getY2();
					break;
				
				case DownDirection: 
					down = l1.getX1();
					right = - l1.getY1();
					x1 = l1.getX2();
					y1 = - l1.getY2();
					x2 = l2.getX1();
					y2 = - l2.getY1();
					x3 = l2.getX2();
					y3 = - l2.getY2();
					break;
				
				case LeftDirection: 
					down = l1.getY1();
					right = l1.getX1();
					x1 = l1.getY2();
					y1 = l1.getX2();
					x2 = l2.getY1();
					y2 = l2.getX1();
					x3 = l2.getY2();
					y3 = l2.getX2();
					break;
				
				case RightDirection: 
					down = l1.getY1();
					right = - l1.getX1();
					x1 = l1.getY2();
					y1 = - l1.getX2();
					x2 = l2.getY1();
					y2 = - l2.getX1();
					x3 = l2.getY2();
					y3 = - l2.getX2();
					break;
				
				default: 
					throw new java.lang.RuntimeException("GEOM012");
				
			}
			// l1 lies along the shift axis, so the offset is l2's height at that cross coordinate
			// minus l1's nearer end.
			if (down == x1)
			{
				if (x2 == x3)
				{
					up = System.Math.Max(y2, y3) - System.Math.Min(right, y1);
				}
				else
				{
					y4 = calculateIntersectionWithVertical(x2, y2, x3, y3, down);
					up = y4 - System.Math.Min(right, y1);
				}
			}
			else
			{
				// (A, k) is a normal of l1, with its sign set so that k is negative. x_busy is
				// that normal dotted with l2's direction, so its sign picks the l2 end lying
				// farther along the normal. A zero means l2 is parallel to l1 and throws GEOM013.
				A = y1 - right;
				k = down - x1;
				if (k > 0)
				{
					A = - A;
					k = - k;
				}
				x_busy = A * (x3 - x2) + k * (y3 - y2);
				if (x_busy > 0)
				{
					x_far = x3;
					y_far = y3;
				}
				else if (x_busy < 0)
				{
					x_far = x2;
					y_far = y2;
				}
				else
				{
					throw new java.lang.RuntimeException("GEOM013");
				}
				if (down < x1)
				{
					xmin = down;
					ymin = right;
					xmax = x1;
					ymax = y1;
				}
				else
				{
					xmin = x1;
					ymin = y1;
					xmax = down;
					ymax = right;
				}
				// The height gap between l2 and l1 is measured at x_far when it lies within l1's
				// span, and otherwise at the l1 end nearest to it.
				if (xmin <= x_far)
				{
					if (x_far <= xmax)
					{
						up = y_far - calculateIntersectionWithVertical(down, right, x1, y1, x_far);
					}
					else
					{
						up = calculateIntersectionWithVertical(x2, y2, x3, y3, xmax) - ymax;
					}
				}
				else
				{
					up = calculateIntersectionWithVertical(x2, y2, x3, y3, xmin) - ymin;
				}
			}
			up += - 1;
			// After the extra unit the offset must be negative, meaning a real move in the
			// requested direction; otherwise GEOM014 is thrown.
			if (up >= 0)
			{
				throw new java.lang.RuntimeException("GEOM014");
			}
			switch (direction)
			{
				
				case UpDirection: 
					l1.shift(0, up);
					break;
				
				case DownDirection: 
					l1.shift(0, - up);
					break;
				
				case LeftDirection: 
					l1.shift(up, 0);
					break;
				
				case RightDirection: 
					l1.shift(- up, 0);
					break;
				}
		}
		
		/// <summary>
		/// Returns the y at x on the line through (x1,y1) and (x2,y2), with integer division
		/// truncating toward zero. Example: for (0,0),(10,5) at x 4 the result is (4 · −5) / −10 =
		/// 2. When the two x values are equal, y1 + 2 is returned.
		/// </summary>
		public static int calculateIntersectionWithVertical(int x1, int y1, int x2, int y2, int x)
		{
			int A = x1 - x2;
			int y;
			if (A == 0)
			{
				y = y1 + 2;
			}
			else
			{
				y = y1 + (x - x1) * (y1 - y2) / A;
			}
			return y;
		}
		
		/// <summary>
		/// Same as the vertical version with x and y swapped: it returns x at height y, or x1 + 2
		/// when the line is horizontal.
		/// </summary>
		public static int calculateIntersectionWithHorizontal(int x1, int y1, int x2, int y2, int y)
		{
			int A = y1 - y2;
			int x;
			if (A == 0)
			{
				x = x1 + 2;
			}
			else
			{
				x = x1 + (y - y1) * (x1 - x2) / A;
			}
			return x;
		}
		
		/// <summary>
		/// Float form of the helper, with no truncation and the same +2 result when the x values
		/// are equal.
		/// </summary>
		public static float calculateIntersectionWithVertical(float x1, float y1, float x2, float y2, float x)
		{
			float A = x1 - x2;
			float y;
			if (A == 0)
			{
				y = y1 + 2;
			}
			else
			{
				y = y1 + ((x - x1) * (y1 - y2)) / A;
			}
			return y;
		}
		
		public static float calculateIntersectionWithHorizontal(float x1, float y1, float x2, float y2, float y)
		{
			float A = y1 - y2;
			float x;
			if (A == 0)
			{
				x = x1 + 2;
			}
			else
			{
				x = x1 + ((y - y1) * (x1 - x2)) / A;
			}
			return x;
		}
		
		/// <summary>
		/// Solves p2 + alpha(p1 − p2) = p4 − beta(p4 − p3) by Cramer's rule. The segments cross
		/// when both weights lie in [0, 1], so touching endpoints count. A zero det (parallel or
		/// collinear segments, even overlapping ones) reports no crossing.
		/// </summary>
		public static bool lineCrossLine(int x1, int y1, int x2, int y2, int x3, int y3, int x4, int y4)
		{
			int A = x1 - x2, B = x4 - x3;
			int C = x4 - x2;
			int D = y1 - y2, E = y4 - y3;
			int F = y4 - y2;
			int det = A * E - D * B;
			if (det == 0)
			{
				return false;
			}
			double alpha = (E * C - B * F) / ((double) det) ;
			if (alpha < 0 || alpha > 1)
			{
				return false;
			}
			double beta = (A * F - D * C) / ((double) det) ;
			if (beta < 0 || beta > 1)
			{
				return false;
			}
			return true;
		}

		/** intersection point of segment x1,y1-x2,y2(from) and 
			x3,y3-x4,y4(to).
			returns null if lines are parallel or point is out of
			segments
		*/
		public static Point calculateCrossPoint(int x1, int y1, int x2, int y2, int x3, int y3, int x4, int y4)
		{
			int A = x1 - x2, B = x4 - x3;
			int C = x4 - x2;
			int D = y1 - y2, E = y4 - y3;
			int F = y4 - y2;
			int det = A * E - D * B;
			if (det == 0)
			{
				return null;
			}
			double alpha = (E * C - B * F) / ((double) det) ;
			if (alpha < 0 || alpha > 1)
			{
				return null;
			}
			double beta = (A * F - D * C) / ((double) det) ;
			if (beta < 0 || beta > 1)
			{
				return null;
			}
			// alpha is the weight of (x1, y1), so the point is interpolated along the first
			// segment and rounded.
			return new Point((int) java.lang.Math.round((double) (x1 * alpha + x2 * (1 - alpha))), (int) java.lang.Math.round((double) (y1 * alpha + y2 * (1 - alpha))));
		}

		/*
		* true if line cross the rectangle
		*/
		public static bool lineCrossRectangle(Line l, Rectangle r)
		{
			return lineCrossRectangle(l.getX1(), l.getY1(), l.getX2(), l.getY2(), r.getLeft(), r.getTop(), r.getRight(), r.getBottom());
		}

		/*
		* true if line cross the rectangle
		*/
		public static bool lineCrossRectangle(int x1, int y1, int x2, int y2, int left, int top, int right, int bottom)
		{
			// Codes each endpoint per axis: −1 at or before top or left, 0 strictly inside, and 1
			// at or past bottom or right. A segment that only touches the border therefore does
			// not count.
			int v1 = (y1 <= top)?- 1:(y1 < bottom?0:1);
			int h1 = (x1 <= left)?- 1:(x1 < right?0:1);
			int v2 = (y2 <= top)?- 1:(y2 < bottom?0:1);
			int h2 = (x2 <= left)?- 1:(x2 < right?0:1);
			// Exactly one endpoint strictly inside means a crossing, while both inside returns
			// false.
			if (v1 == 0 && h1 == 0)
			{
				return !(v2 == 0 && h2 == 0);
			}
			if (v2 == 0 && h2 == 0)
			{
				return true;
			}
			// Endpoints in the same row cross only through the middle row from one side to the
			// other. Endpoints in the same column cross only through the middle column.
			if (v1 == v2)
			{
				if (v1 == 0 && h1 != h2)
				{
					return true;
				}
			}
			else 
				if (h1 == h2)
			{
				if (h1 == 0)
				{
					return true;
				}
			}
			else
			{
				// Diagonal cases test each edge with an endpoint on its outer side, counting only
				// hits strictly between the corners.
				int x;
				if (h1 < 0 || h2 < 0)
				{
					x = calculateIntersectionWithVertical(x1, y1, x2, y2, left);
					if (top < x && x < bottom)
					{
						return true;
					}
				}
				if (h1 > 0 || h2 > 0)
				{
					x = calculateIntersectionWithVertical(x1, y1, x2, y2, right);
					if (top < x && x < bottom)
					{
						return true;
					}
				}
				if (v1 < 0 || v2 < 0)
				{
					int y = calculateIntersectionWithHorizontal(x1, y1, x2, y2, top);
					if (left < y && y < right)
					{
						return true;
					}
				}
				if (v1 > 0 || v2 > 0)
				{
					int y = calculateIntersectionWithHorizontal(x1, y1, x2, y2, bottom);
					if (left < y && y < right)
					{
						return true;
					}
				}
			}
			return false;
		}

		/** cross point of line p1-p2 with rectangle rect
			return null if line out of rectangle
		*/
		public static Point calculateCrossPoint(Point p1, Point p2, Rectangle rect)
		{
			int x1 = p1.x;
			int y1 = p1.y;
			int x2 = p2.x;
			int y2 = p2.y;
			int left = rect.getLeft();
			int right = rect.getRight();
			int top = rect.getTop();
			int bottom = rect.getBottom();
			// inside includes the border. An edge is tested when p1 is outside it and p2 reaches
			// it, or when p1 is inside and p2 is beyond it. Edges go in the order left, right,
			// top, bottom, and the first hit on the closed edge is returned, so a path through a
			// corner reports the left or right edge.
			bool inside = left <= x1 && x1 <= right && top <= y1 && y1 <= bottom?true:false;
			int y;
			if ((x1 < left && x2 >= left) || (inside && x2 < left))
			{
				y = calculateIntersectionWithVertical(x1, y1, x2, y2, left);
				if (top <= y && y <= bottom)
				{
					return new Point(left, y);
				}
			}
			int x;
			if ((x1 > right && x2 <= right) || (inside && x2 > right))
			{
				x = calculateIntersectionWithVertical(x1, y1, x2, y2, right);
				if (top <= x && x <= bottom)
				{
					return new Point(right, x);
				}
			}
			if ((y1 < top && y2 >= top) || (inside && y2 < top))
			{
				x = calculateIntersectionWithHorizontal(x1, y1, x2, y2, top);
				if (left <= x && x <= right)
				{
					return new Point(x, top);
				}
			}
			if ((y1 > bottom && y2 <= bottom) || (inside && y2 > bottom))
			{
				x = calculateIntersectionWithHorizontal(x1, y1, x2, y2, bottom);
				if (left <= x && x <= right)
				{
					return new Point(x, bottom);
				}
			}
			return null;
		}

		/*
		* true if line cross the grect
		*/
		public static bool lineCrossGRectangle(Line l, GRectangle grect)
		{
			int x = grect.x;
			int y = grect.y;
			float sin = grect.sin;
			float cos = grect.cos;
			int xx1, yy1, xx2, yy2;
			// An unrotated box (sin 0, cos 1) is tested as is. Otherwise both endpoints are
			// rotated about (x, y) with the box's cos and sin and rounded, then tested against the
			// axis-aligned box at (x, y) of size w by h.
			if (sin != 0 || cos != 1)
			{
				int dx1 = l.x1 - x;
				int dy1 = l.y1 - y;
				int dx2 = l.x2 - x;
				int dy2 = l.y2 - y;
				xx1 = (int) java.lang.Math.round(x + dx1 * cos + dy1 * sin);
				yy1 = (int) java.lang.Math.round(y - dx1 * sin + dy1 * cos);
				xx2 = (int) java.lang.Math.round(x + dx2 * cos + dy2 * sin);
				yy2 = (int) java.lang.Math.round(y - dx2 * sin + dy2 * cos);
			}
			else
			{
				xx1 = l.getX1();
				yy1 = l.getY1();
				xx2 = l.getX2();
				yy2 = l.getY2();
			}
			return lineCrossRectangle(xx1, yy1, xx2, yy2, x, y, x + grect.w, y + grect.h);
		}
		
		/// <summary>
		/// A before-ignorer that accepts the pair wins outright. Otherwise the overload for the two
		/// runtime types runs, and only a failing result is offered to the after-ignorer. An
		/// unmatched elem2 leaves the result true, while an unmatched elem1 throws GEOM015.
		/// </summary>
		public bool mayCombine(Element elem1, Element elem2)
		{
			if (mconflictIgnorerBefore != null && mconflictIgnorerBefore.ignoreConflict(elem1, elem2))
			{
				return true;
			}
			bool result = true;
			if (elem1 is Line)
			{
				Line line1 = (Line) elem1;
				if (elem2 is Line)
				{
					result = mayCombine(line1, (Line) elem2);
				}
				else if (elem2 is Point)
				{
					result = mayCombine(line1, (Point) elem2);
				}
				else if (elem2 is Rectangle)
				{
					result = mayCombine(line1, (Rectangle) elem2);
				}
				else if (elem2 is GRectangle)
				{
					result = mayCombine(line1, (GRectangle) elem2);
				}
			}
			else if (elem1 is Point)
			{
				Point point1 = (Point) elem1;
				if (elem2 is Line)
				{
					result = mayCombine(point1, (Line) elem2);
				}
				else if (elem2 is Point)
				{
					result = mayCombine(point1, (Point) elem2);
				}
				else if (elem2 is Rectangle)
				{
					result = mayCombine(point1, (Rectangle) elem2);
				}
				else if (elem2 is GRectangle)
				{
					result = mayCombine(point1, (GRectangle) elem2);
				}
			}
			else if (elem1 is Rectangle)
			{
				Rectangle rect1 = (Rectangle) elem1;
				if (elem2 is Line)
				{
					result = mayCombine(rect1, (Line) elem2);
				}
				else if (elem2 is Point)
				{
					result = mayCombine(rect1, (Point) elem2);
				}
				else if (elem2 is Rectangle)
				{
					result = mayCombine(rect1, (Rectangle) elem2);
				}
				else if (elem2 is GRectangle)
				{
					result = mayCombine(rect1, (GRectangle) elem2);
				}
			}
			else if (elem1 is GRectangle)
			{
				GRectangle grect1 = (GRectangle) elem1;
				if (elem2 is Line)
				{
					result = mayCombine(grect1, (Line) elem2);
				}
				else if (elem2 is Point)
				{
					result = mayCombine(grect1, (Point) elem2);
				}
				else if (elem2 is Rectangle)
				{
					result = mayCombine(grect1, (Rectangle) elem2);
				}
				else if (elem2 is GRectangle)
				{
					result = mayCombine(grect1, (GRectangle) elem2);
				}
			}
			else
			{
				throw new java.lang.RuntimeException("GEOM015");
			}
			if (!result && mconflictIgnorerAfter != null && mconflictIgnorerAfter.ignoreConflict(elem1, elem2))
			{
				return true;
			}
			return result;
		}
		
		/// <summary>
		/// Points conflict only when strictly closer than mnLinesSpace, and the per-axis tests
		/// settle distant pairs without multiplying. Example: with L 10, offsets 6 and 7 give 36 +
		/// 49 = 85 &lt; 100, which is a conflict.
		/// </summary>
		private bool mayCombine(Point p1, Point p2)
		{
			int diffx = p1.x - p2.x;
			if (System.Math.Abs(diffx) >= mnLinesSpace)
			{
				return true;
			}
			int diffy = p1.y - p2.y;
			if (System.Math.Abs(diffy) >= mnLinesSpace)
			{
				return true;
			}
			if (diffx * diffx + diffy * diffy < mnLinesSpace * mnLinesSpace)
			{
				return false;
			}
			return true;
		}
		
		private bool mayCombine(Point p, Line l)
		{
			int x = p.x;
			int y = p.y;
			int xa = l.x1;
			int ya = l.y1;
			int xb = l.x2;
			int yb = l.y2;
			int dx = xb - xa;
			int dy = yb - ya;
			// Alpha is the weight of the segment's start at the nearest point, clamped to the
			// segment. A zero-length segment takes weight 0, which is its single point.
			double alpha = (dx == 0 && dy == 0) ? 0 : ((xb - x) * dx + (yb - y) * dy) / (double) (dx * dx + dy * dy) ;
			if (alpha < 0)
			{
				alpha = 0;
			}
			if (alpha > 1)
			{
				alpha = 1;
			}
			// The nearest point is rounded to integers, then judged by the same rule as two
			// points.
			int xc = (int) java.lang.Math.round((double) (xa * alpha + xb * (1 - alpha)));
			dx = xc - x;
			if (System.Math.Abs(dx) >= mnLinesSpace)
			{
				return true;
			}
			int yc = (int) java.lang.Math.round((double) (ya * alpha + yb * (1 - alpha)));
			dy = yc - y;
			if (System.Math.Abs(dy) >= mnLinesSpace)
			{
				return true;
			}
			if (dx * dx + dy * dy < mnLinesSpace * mnLinesSpace)
			{
				return false;
			}
			return true;
		}
		
		private bool mayCombine(Line l, Point p)
		{
			return mayCombine(p, l);
		}
		
		/// <summary>
		/// Segments have no spacing rule: only a crossing with a permitter set can be refused, and
		/// then the permitter alone decides.
		/// </summary>
		private bool mayCombine(Line l1, Line l2)
		{
			if (mcrossPermitter != null)
			{
				if (lineCrossLine(l1.x1, l1.y1, l1.x2, l1.y2, l2.x1, l2.y1, l2.x2, l2.y2))
				{
					return mcrossPermitter.permitCrossing(l1, l2);
				}
			}
			return true;
		}
		
		/// <summary>
		/// A conflict means strictly inside the Rectangle widened by mnRectanglesSpace, so a point
		/// exactly on the widened border is allowed.
		/// </summary>
		private bool mayCombine(Point p, Rectangle r)
		{
			int x = p.x;
			int y = p.y;
			if (r.getLeft() - mnRectanglesSpace < x && x < r.getRight() + mnRectanglesSpace && r.getTop() - mnRectanglesSpace < y && y < r.getBottom() + mnRectanglesSpace)
			{
				return false;
			}
			return true;
		}
		
		private bool mayCombine(Rectangle r, Point p)
		{
			return mayCombine(p, r);
		}
		
		/// <summary>
		/// The segment is tested against the widened Rectangle with lineCrossRectangle's rules,
		/// including its border and both-endpoints-inside cases.
		/// </summary>
		private bool mayCombine(Rectangle r, Line l)
		{
			return !lineCrossRectangle(l.getX1(), l.getY1(), l.getX2(), l.getY2(), r.getLeft() - mnRectanglesSpace, r.getTop() - mnRectanglesSpace, r.getRight() + mnRectanglesSpace, r.getBottom() + mnRectanglesSpace);
		}
		
		private bool mayCombine(Line l, Rectangle r)
		{
			return mayCombine(r, l);
		}
		
		/// <summary>
		/// Rectangles are compatible when a gap of at least mnRectanglesSpace separates them on
		/// either axis.
		/// </summary>
		private bool mayCombine(Rectangle r1, Rectangle r2)
		{
			if (r1.getLeft() - r2.getRight() >= mnRectanglesSpace)
			{
				return true;
			}
			if (r2.getLeft() - r1.getRight() >= mnRectanglesSpace)
			{
				return true;
			}
			if (r1.getTop() - r2.getBottom() >= mnRectanglesSpace)
			{
				return true;
			}
			if (r2.getTop() - r1.getBottom() >= mnRectanglesSpace)
			{
				return true;
			}
			return false;
		}
		
		private bool mayCombine(Point p, GRectangle grect)
		{
			int x = grect.x;
			int y = grect.y;
			float sin = grect.sin;
			float cos = grect.cos;
			// A rotated box first has the point rotated into its frame in the scratch mPoint,
			// leaving the caller's point unchanged. The check then runs against an axis-aligned
			// Rectangle, with the icon margin standing in for the rectangle margin until it is
			// restored.
			if (sin != 0 || cos != 1)
			{
				int dx = p.x - x;
				int dy = p.y - y;
				int xx = (int) java.lang.Math.round(x + dx * cos + dy * sin);
				int yy = (int) java.lang.Math.round(y - dx * sin + dy * cos);
				mPoint.set(xx, yy, p.getObject());
				p = mPoint;
			}
			int sav = mnRectanglesSpace;
			mnRectanglesSpace = mnIconsSpace;
			mRectangle.set(x, y, grect.w, grect.h, null);
			bool result = mayCombine(p, mRectangle);
			mnRectanglesSpace = sav;
			return result;
		}
		
		private bool mayCombine(GRectangle grect, Point p)
		{
			return mayCombine(p, grect);
		}
		
		private bool mayCombine(Line l, GRectangle grect)
		{
			// Widens the GRectangle by mnIconsSpace on every side in the scratch mGRectangle,
			// keeping its rotation, and reports a conflict only when the line crosses it.
			mGRectangle.set(grect.getLeft() - mnIconsSpace, grect.getTop() - mnIconsSpace, grect.getWidth() + 2 * mnIconsSpace, grect.getHeight() + 2 * mnIconsSpace, grect.getSin(), grect.getCos(), grect.getObject());
			return !lineCrossGRectangle(l, mGRectangle);
		}
		
		private bool mayCombine(GRectangle grect, Line l)
		{
			return mayCombine(l, grect);
		}
		
		private bool mayCombine(Rectangle r, GRectangle grect)
		{
			// A fast separation test uses the GRectangle's edges and the larger of the two
			// margins. If it fails and the box is unrotated, the pair conflicts; a rotated box is
			// instead checked by its four corners and four sides against r.
			int space = System.Math.Max(mnRectanglesSpace, mnIconsSpace);
			if (grect.getLeft() - r.getRight() >= space)
			{
				return true;
			}
			if (r.getLeft() - grect.getRight() >= space)
			{
				return true;
			}
			if (grect.getTop() - r.getBottom() >= space)
			{
				return true;
			}
			if (r.getTop() - grect.getBottom() >= space)
			{
				return true;
			}
			if (grect.sin == 0 && grect.cos == 1)
			{
				return false;
			}
			int sav = mnRectanglesSpace;
			// The rectangle spacing used by the point and edge checks below is swapped for the
			// larger spacing. Every exit restores the saved value.
			mnRectanglesSpace = space;
			int x1 = grect.calculateX1();
			int y1 = grect.calculateY1();
			mPoint.set(x1, y1, null);
			if (!mayCombine(mPoint, r))
			{
				mnRectanglesSpace = sav;
				return false;
			}
			int x2 = grect.calculateX2();
			int y2 = grect.calculateY2();
			mPoint.set(x2, y2, null);
			if (!mayCombine(mPoint, r))
			{
				mnRectanglesSpace = sav;
				return false;
			}
			int x3 = grect.calculateX3();
			int y3 = grect.calculateY3();
			mPoint.set(x3, y3, null);
			if (!mayCombine(mPoint, r))
			{
				mnRectanglesSpace = sav;
				return false;
			}
			int x4 = grect.calculateX4();
			int y4 = grect.calculateY4();
			mPoint.set(x4, y4, null);
			if (!mayCombine(mPoint, r))
			{
				mnRectanglesSpace = sav;
				return false;
			}
			// Corners alone miss a side that passes through r, so each side of the rotated box is
			// also tested as a segment.
			mLine.set(x1, y1, x2, y2, null);
			if (!mayCombine(r, mLine))
			{
				mnRectanglesSpace = sav;
				return false;
			}
			mLine.set(x2, y2, x3, y3, null);
			if (!mayCombine(r, mLine))
			{
				mnRectanglesSpace = sav;
				return false;
			}
			mLine.set(x3, y3, x4, y4, null);
			if (!mayCombine(r, mLine))
			{
				mnRectanglesSpace = sav;
				return false;
			}
			mLine.set(x4, y4, x1, y1, null);
			if (!mayCombine(r, mLine))
			{
				mnRectanglesSpace = sav;
				return false;
			}
			mnRectanglesSpace = sav;
			return true;
		}
		
		private bool mayCombine(GRectangle grect, Rectangle r)
		{
			return mayCombine(r, grect);
		}
		
		/// <summary>
		/// Moves both boxes into grect1's frame. grect2's origin is rotated about grect1's origin,
		/// and its angle becomes the difference of the two, using sin(b − a) = sin b cos a − cos b
		/// sin a and cos(b − a) = cos a cos b + sin a sin b. grect1 then becomes an axis-aligned
		/// Rectangle, and the Rectangle-GRectangle check runs with the icon margin, which it saves
		/// and restores again inside.
		/// </summary>
		private bool mayCombine(GRectangle grect1, GRectangle grect2)
		{
			float sin1 = grect1.sin;
			float cos1 = grect1.cos;
			float sin2 = grect2.sin;
			float cos2 = grect2.cos;
			int x = grect1.x;
			int y = grect1.y;
			int dx = grect2.x - x;
			int dy = grect2.y - y;
			int xx = java.lang.Math.round(x + dx * cos1 + dy * sin1);
			int yy = java.lang.Math.round(y - dx * sin1 + dy * cos1);
			int sav = mnRectanglesSpace;
			mnRectanglesSpace = mnIconsSpace;
			mRectangle.set(x, y, grect1.w, grect1.h, null);
			mGRectangle.set(xx, yy, grect2.w, grect2.h, sin2 * cos1 - sin1 * cos2, cos1 * cos2 + sin1 * sin2);
			bool result = mayCombine(mRectangle, mGRectangle);
			mnRectanglesSpace = sav;
			return result;
		}
	}
}
