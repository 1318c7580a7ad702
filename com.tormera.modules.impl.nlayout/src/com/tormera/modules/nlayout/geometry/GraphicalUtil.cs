/*
 * Static helpers for integer points: Euclidean distance and length, the midpoint of two points, a
 * point partway between them, and the sign of a double.
 */
namespace com.tormera.modules.nlayout.geometry
{
	public abstract class GraphicalUtil
	{
		public static double distance(java.awt.Point first, java.awt.Point second)
		{
			return length(second.x - first.x, second.y - first.y);
		}

		public static double length(double dx, double dy)
		{
			return System.Math.Sqrt(dx * dx + dy * dy);
		}

		public static java.awt.Point center(java.awt.Point first, java.awt.Point second)
		{
			// Integer division truncates toward zero, so the center of (0,0) and (3,-3) is (1,-1).
			return new java.awt.Point((first.x + second.x) / 2, (first.y + second.y) / 2);
		}

		/// <summary>
		/// The point at the given fraction of the way from first to second.
		/// </summary>
		public static java.awt.Point inPoint(java.awt.Point first, java.awt.Point second, double fraction)
		{
			// Fractions outside 0 to 1 give points beyond the ends, and each coordinate is rounded
			// to a whole number.
			return PlaneSegment.getPointOnSegment(first, second, fraction);
		}

		public static int sign(double value)
		{
			return value > 0 ? 1 : (value < 0 ? -1 : 0);
		}
	}
}
