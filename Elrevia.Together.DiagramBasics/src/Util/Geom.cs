using System;
using System.Drawing;

namespace Elrevia.Together.DiagramBasics.Util
{
	/// <summary>
	/// Convenience and common computations on Points and Rectangles
	/// </summary>
	public class Geom
	{
		/// <summary>
		/// Retrieve the geometric center of the specified rectangle.
		/// </summary>
		/// <param name="rect">System.Drawing.Rectangle.</param>
		/// <returns>System.Drawing.Point, represeting the geometric center.</returns>
		public static Point RectangleCenter(Rectangle rect )
		{
			// Rounds half-width up instead of truncating, so a width of 5 gives an offset of 3
			// (2.5 rounds to even, 2; 7 gives 3.5 rounding to 4); Center below truncates and can
			// differ by one.
			int x = rect.X + (int)System.Math.Round( rect.Width /2.0f );
			int y = rect.Y + (int)System.Math.Round( rect.Height/2.0f );

			return new Point(x,y);
		}

		/// <summary>
		/// Computes the perpendicular distance between the given point and the given line segment
		/// </summary>
        /// <param name="lp1">one end point of line.</param>
		/// <param name="lp2">one end point of line.</param>
		/// <param name="p">point to measure from.</param>
		public static double DistanceToLine( Point lp1 , Point lp2 ,Point p )
		{
			// Vertical segment: the distance is the horizontal offset alone, which also avoids
			// dividing by a zero dx below.
			if ( lp1.X==lp2.X)
				return System.Math.Abs(p.X-lp1.X);
			
			// Horizontal segment: the distance is the vertical offset alone, which also avoids a
			// zero slope below.
			if ( lp1.Y==lp2.Y)
				return  System.Math.Abs(p.Y-lp1.Y);

			// Takes the top end of the segment; lenbx is the X of that same end so the measurement
			// starts there.
			double y1 = System.Math.Min(lp1.Y,lp2.Y);
			
			double dx = System.Math.Abs(lp2.X - lp1.X);
			double dy = System.Math.Abs(lp2.Y - lp1.Y);
			double slope = dy / dx;
			double ang = System.Math.Atan(slope);

			// Horizontal run from the top end to the line at the point's height, e.g. slope 2 and
			// a point 10 below the top end gives 5.
			double lenb = System.Math.Abs(p.Y - y1)/slope;
			double lenbx = lp1.Y < lp2.Y ? lp1.X : lp2.X;
			// Horizontal gap between the point and the line at the point's height; multiplying by
			// sin of the angle turns it into the perpendicular distance.
			double lena = System.Math.Abs(lenb - System.Math.Abs(p.X - lenbx));
			// The result is measured against the infinite line, not clipped to the segment's ends.
			double lenc = lena * System.Math.Sin(ang);
			return lenc;
		}

		/// <summary>
		/// Compares distances between circle center and line described by lp1 and lp2
		/// </summary>
		/// <param name="p1">The lp1.</param>
		/// <param name="p3">The lp2.</param>
		/// <param name="p2">The center of the circle.</param>
		public static bool LineContainsPoint( Point p1, Point p3, Point p2 )
		{
			double dx = p3.X - p1.X;
			double dy = p3.Y - p1.Y;
			double u = p2.X - p1.X;
			double v = p2.Y - p1.Y;

			double vecLineLengthSq = dx*dx + dy*dy;
			double uv = u*dx + v*dy;

			// Fraction of the segment where the point projects, 0 at p1 and 1 at p3; coincident p1
			// and p3 give a zero divisor and a NaN here, which fails both range tests.
			double projectionOfOnVec = uv/vecLineLengthSq;
			if (projectionOfOnVec < 0 || projectionOfOnVec > 1)	//the projection is not a part of the line, the line doesn't contain the point
			{
				return false;
			}
			
			double changeX = projectionOfOnVec*dx - u;
			double changeY = projectionOfOnVec*dy - v;

			// Within tolerance when the offset from the projected point is under 2 pixels on each
			// axis, a square tolerance rather than a round one.
			return System.Math.Max(System.Math.Abs(changeX),System.Math.Abs(changeY)) < 2;
		}

		/// <summary>
		/// Return a Point describing the middle of the supplied Rectangle's
		/// South side.
		/// </summary>
		/// <param name="r">Rectangle</param>
		/// <returns>Point</returns>
		public static Point South( Rectangle r )
		{
			// Integer division truncates, so an odd width puts the point one pixel left of true
			// middle.
			return new Point( r.X + (r.Width / 2), r.Y + r.Height );
		}

		/// <summary>
		/// Return a Point describing the center of the supplied Rectangle's
		/// center.
		/// </summary>
		/// <param name="r">Rectangle</param>
		/// <returns>Point</returns>
		public static Point Center( Rectangle r )
		{
			return new Point( r.X + (r.Width / 2), r.Y + (r.Height / 2) );
		}

		/// <summary>
		/// Return a Point describing the middle of the supplied Rectangle's
		/// West side.
		/// </summary>
		/// <param name="r">Rectangle</param>
		/// <returns>Point</returns>
		public static Point West( Rectangle r )
		{
			return new Point( r.X, r.Y + (r.Height / 2) );
		}

		/// <summary>
		/// Return a Point describing the middle of the supplied Rectangle's
		/// East side.
		/// </summary>
		/// <param name="r">Rectangle</param>
		/// <returns>Point</returns>
		public static Point East( Rectangle r )
		{
			return new Point( r.X + r.Width, r.Y + (r.Height / 2) );
		}

		/// <summary>
		/// Return a Point describing the middle of the supplied Rectangle's
		/// North side.
		/// </summary>
		/// <param name="r">Rectangle</param>
		/// <returns>Point</returns>
		public static Point North(Rectangle r)
		{
			return new Point( r.X + (r.Width / 2), r.Y );
		}

		/// <summary>
		/// Returns the specified value within the specified minimum and 
		/// maximum range.
		/// </summary>
		/// <param name="min">The minimum value of the range.</param>
		/// <param name="max">The maximum value of the range.</param>
		/// <param name="value">The value to clip to the specified
		/// range.</param>
		/// <returns>The specified value, clipped to range.</returns>
		public static int Range(int min, int max, int value)
		{
			// If min exceeds max, the result is max.
			if( value < min) value = min;
			if( value > max) value = max;
			return value;
		}

		/// <summary>
		/// Return the square of the length of the specified line.
		/// </summary>
		/// <param name="x1">x-axis of starting point.</param>
		/// <param name="y1">y-axis of starting point.</param>
		/// <param name="x2">x-axis of end point.</param>
		/// <param name="y2">y-axis of end point.</param>
		/// <returns>Value indicating the length squared.</returns>
		public static long Length2( int x1, int y1, int x2, int y2 )
		{
			// The products are computed in int before widening to long, so spans over about 46340
			// on an axis overflow.
			return ((x2-x1)*(x2-x1) + (y2-y1)*(y2-y1));
		}


		/// <summary>
		/// Return the length of the specified line.
		/// </summary>
		/// <param name="x1">x-axis of starting point.</param>
		/// <param name="y1">y-axis of starting point.</param>
		/// <param name="x2">x-axis of end point.</param>
		/// <param name="y2">y-axis of end point.</param>
		/// <returns>Length of the specified line.</returns>
		public static long Length( int x1, int y1, int x2, int y2 )
		{
			// Truncates toward zero, e.g. a 1 by 1 offset gives length 1.
			return (long)Math.Sqrt( (double)Length2( x1, y1, x2, y2 ) );
		}

		/// <summary>
		/// Returns the angle determined by a particular edge of a rectangle, where the
		/// rectangle is described by its upper-left point.
		/// </summary>
		/// <returns>The angle determined by the specified point/rectangle.</returns>
		public static double PointToAngle(Rectangle r, Point p)
		{
			// first move both p coordinates into quadrant 1
			int x = p.X - (r.X + r.Width/2);
			// Offsets from the rectangle center, in screen coordinates where Y grows downward.
			int y = p.Y - (r.Y + r.Height/2);

			// we want to point where the ellipse in the cartesian coordinate
			// system is equivalent to where the rectangle is in the normal
			// (non-inverted y) coordinate system
			// do the arctan with the distance in both dimensions weighted
			// by where the points would be for a circle, then aspect-ajusted
			return Math.Atan2(y * r.Width, x * r.Height);
		}

		/// <summary>
		/// Return a Point coordinates in which specified angle intersects
		/// with the edge of the given rectangle.
		/// </summary>
		/// <param name="r">Rectangle defining the shape edge.</param>
		/// <param name="angle">Angle relative to rectangle.</param>
		/// <returns>Point describing <i>angle</i> relative to <i>r</i></returns>
		public static Point AngleToPoint(Rectangle r, double angle)
		{
			double sinang = Math.Sin(angle);
			double cosang = Math.Cos(angle);

			// These conditions prevent us from dividing by zero
			double threshold = .0001;
			int ex=0,ey=0;
			if (Math.Abs(sinang) > threshold) 
			{
				// Maps the cotangent onto the width: cos/|sin| of -1..1 becomes 0..Width, and
				// larger values are clipped by Range.
				ex = (int)(((1+cosang/Math.Abs(sinang))/2)*r.Width);
				ex = Range(0, r.Width, ex);
			}
			else if (cosang>=0) 
			{
				// Angle close to 0 puts the point on the right edge; close to pi leaves ex at 0,
				// the left edge.
				ex = r.Width;
			}
			if (Math.Abs(cosang) > threshold) 
			{
				// Same mapping for height; an angle close to pi/2 puts the point on the bottom
				// edge, close to -pi/2 on the top.
				ey = (int)(((1+sinang/Math.Abs(cosang))/2)*r.Height);
				ey = Range(0, r.Height, ey);
			}
			else if (sinang>=0) 
			{
				ey = r.Height;
			}

			return new Point(r.X + ex, r.Y + ey);
		}

		/// <summary>
		/// Converts an angle measured from the origin to a poing
		/// independent of any border concerns.
		/// </summary>
		public static Point PolarToPoint(double angle, double fx, double fy)
		{
			double sinang = Math.Sin(angle);
			double cosang = Math.Cos(angle);

			// Relative to the origin; fx and fy are the X and Y radii, so unequal values trace an
			// ellipse.
			return new Point( (int)(fx*cosang), (int)(fy*sinang) );
		}

		/// <summary>
		/// Return a Point coordinates in which specified angle intersects
		/// with the edge of the given rectangle.
		/// </summary>
		/// <param name="r">Rectangle defining the shape edge.</param>
		/// <param name="angle">Angle relative to rectangle.</param>
		/// <returns>Point describing <i>angle</i> relative to <i>r</i></returns>
		public static Point OvalAngleToPoint(Rectangle r, double angle)
		{
			Point pt1 = Center(r);
			// Half sizes are passed as ints, so odd sizes lose half a pixel of radius.
			Point pt2 = PolarToPoint(angle, r.Width/2, r.Height/2);

			return new Point( pt1.X+pt2.X, pt1.Y+pt2.Y );
		}

		/// <summary>
		/// Finds the common point (if that exists) between the two given lines
		/// </summary>
		/// <param name="xa">The x-coordinate of the first endpoint of the first line segment</param>
		/// <param name="ya">The y-coordinate of the first endpoint of the first line segment</param>
		/// <param name="xb">The x-coordinate of the second endpoint of the first line segment</param>
		/// <param name="yb">The y-coordinate of the second endpoint of the first line segment</param>
		/// <param name="xc">The x-coordinate of the first endpoint of the second line segment</param>
		/// <param name="yc">The y-coordinate of the first endpoint of the second line segment</param>
		/// <param name="xd">The x-coordinate of the second endpoint of the second line segment</param>
		/// <param name="yd">The y-coordinate of the second endpoint of the second line segment</param>
		/// <returns>
		/// The point of intersecsion or Point.Empty if the two lines don't intersect</returns>
		public static Point Intersect(int xa, int ya, int xb, int yb, int xc, int yc, int xd, int yd) 
		{
			// Shared denominator of the two segment parameters; zero means the directions are
			// parallel.
			double uaNum = ((((double)xb-xa)) * (((double)yd-yc)))
				- ((((double)yb-ya)) * (((double)xd-xc)));
			double ubNum = ((((double)ya-yc)) * (((double)xd-xc)))
				- ((((double)xa-xc)) * (((double)yd-yc)));

			//the lines are parallel or the same line
			if (uaNum == 0) 
			{
				//are both the lines the same line?
				if (ubNum == 0) 
				{
					// Collinear case: returns b if c or d lies beyond b in the direction from a,
					// else returns a; overlap is not checked.
					if((xa<xb && (xb<xc || xb<xd))||
						(xa>xb && (xb>xc || xb>xd)))
						return new Point(xb,yb);
					else
						return new Point(xa,ya);
				}
				//the lines are parallel 
				else
				{
					return Point.Empty;
				}
			}
			// ua places the crossing along the first segment, ub along the second; both must be in
			// 0..1.
			double ua = ubNum / uaNum;
			double ub = (((ya-yc)) * (((double)xb-xa)))
				- (((xa-xc)) * (double)((yb-ya)));
			ub /= uaNum;

			if (0 <= ua && ua <= 1 && 0 <= ub && ub <= 1)
			{
				// Truncates toward zero rather than rounding.
				int x = (int)(xa + ((xb- xa) * ua));
				int y = (int)(ya + ((yb- ya) * ua));

				return new Point(x,y);
			}

			// Point.Empty is (0,0), so a real crossing at the origin looks the same as no
			// crossing.
			return Point.Empty;

		}

		/// <summary>
		/// Union the point coordinates (newx,newy) with the specified rectangle.
		/// </summary>
		/// <param name="r">Rectangle to union with.</param>
		/// <param name="newx">X-axis of point to union.</param>
		/// <param name="newy">Y-axis of point to union.</param>
		/// <returns>Unioned rectangle.</returns>
		public static Rectangle Union(Rectangle r, int newx, int newy)
		{
			int x1 = System.Math.Min( r.X, newx );
			// A point on or past the far edge extends the rectangle to that coordinate exactly, so
			// the point sits on the new right or bottom edge.
			int x2 = System.Math.Max( r.X + r.Width, newx );
			int y1 = System.Math.Min( r.Y, newy );
			int y2 = System.Math.Max( r.Y + r.Height, newy );
			Rectangle u = new Rectangle( x1, y1, (x2-x1), (y2-y1) );
			return u;
		}

		/// <summary>
		/// Union the point with the specified rectangle.
		/// </summary>
		/// <param name="r">Rectangle to union with.</param>
		/// <param name="pt">Point to union.</param>
		/// <returns>Unioned rectangle.</returns>
		public static Rectangle Union(Rectangle r, Point pt)
		{
			return Union( r, pt.X, pt.Y );
		}

		/// <summary>
		/// Union the rectangles together returning one rectangle.
		/// </summary>
		/// <param name="rects">System.Drawing.Rectangles.</param>
		/// <returns>Unioned rectangle</returns>
		public static Rectangle Union(Rectangle[] rects)
		{
			// Throws on an empty array; a single rectangle is returned unchanged.
			Rectangle r = rects[0];
			for( int i=1; i<rects.Length; i++ )
			{
				r = Rectangle.Union( r, rects[i] );
			}
			return r;
		}

		/// <summary>
		/// Return a Rectangle indicating the bounds of a list of points.
		/// </summary>
		/// <param name="pts">Point collection.</param>
		public static Rectangle Bounds( System.Collections.IList pts )
		{
			// Empty list gives Rectangle.Empty; items must be boxed Points or the cast throws.
			if( pts.Count==0 )
				return Rectangle.Empty;
			
			Point p = (Point)pts[0];
			int miny = p.Y;
			int minx = p.X;
			int maxy = p.Y;
			int maxx = p.X;
			for( int i=1; i<pts.Count; i++ )
			{
				p = (Point)pts[i];
			
				if( p.X < minx ) minx = p.X;
				if( p.X > maxx ) maxx = p.X;
				if( p.Y < miny ) miny = p.Y;
				if( p.Y > maxy ) maxy = p.Y;
			}
			// Width is max minus min, so one point, or points sharing an axis, give zero width or
			// height.
			return Rectangle.FromLTRB( minx, miny, maxx, maxy );
		}
	}
}
