namespace com.tormera.modules.nlayout.geometry
{
	/// <summary>
	/// A bounded piece of a line from a start point to an end point; with equal points it is a
	/// single point.
	/// </summary>
	public class PlaneSegment
	{
		private java.awt.Point startPoint;
		private java.awt.Point endPoint;

		public PlaneSegment(java.awt.Point startPoint, java.awt.Point endPoint)
		{
			this.startPoint = startPoint;
			this.endPoint = endPoint;
		}

		public PlaneSegment(java.awt.Point point) : this(point, point)
		{
		}

		public PlaneSegment(PlaneSegment segment) : this(segment.startPoint == null ? null : new java.awt.Point(segment.startPoint), segment.endPoint == null ? null : new java.awt.Point(segment.endPoint))
		{
		}

		public virtual java.awt.Point getStartPoint()
		{
			return startPoint;
		}

		public virtual java.awt.Point getEndPoint()
		{
			return endPoint;
		}

		public virtual bool isValid()
		{
			return startPoint != null && endPoint != null;
		}

		/// <summary>
		/// True when the segment is a single point.
		/// </summary>
		public virtual bool isInane()
		{
			return isValid() && startPoint.x == endPoint.x && startPoint.y == endPoint.y;
		}

		public virtual bool isVertical()
		{
			return isValid() && startPoint.x == endPoint.x;
		}

		public virtual bool isHorizontal()
		{
			return isValid() && startPoint.y == endPoint.y;
		}

		public virtual double getLength()
		{
			return getSegmentLength(startPoint, endPoint);
		}

		public virtual double cosPHY()
		{
			return new PlaneLine(startPoint, endPoint).cosPHY();
		}

		public virtual double sinPHY()
		{
			return new PlaneLine(startPoint, endPoint).sinPHY();
		}

		public virtual LineSegment getXProjection()
		{
			return new LineSegment((float) startPoint.x, (float) endPoint.x);
		}

		public virtual LineSegment getYProjection()
		{
			return new LineSegment((float) startPoint.y, (float) endPoint.y);
		}

		public virtual bool pointBelongToSegment(java.awt.Point point, int proximity)
		{
			return pointBelongToSegment(point, startPoint, endPoint, proximity);
		}

		/// <summary>
		/// True when the segment crosses or lies in the rectangle.
		/// </summary>
		public virtual bool intersectsWithRect(java.awt.Rectangle rect)
		{
			if (rect == null || !isValid())
			{
				return false;
			}
			if (rect.contains(startPoint) || rect.contains(endPoint))
			{
				return true;
			}
			return intersectsWithRectBound(rect);
		}

		/// <summary>
		/// True when the segment crosses one of the rectangle's sides.
		/// </summary>
		public virtual bool intersectsWithRectBound(java.awt.Rectangle rect)
		{
			if (rect == null || !isValid())
			{
				return false;
			}
			for (sbyte side = 12; side <= 18; side += 2)
			{
				if (getOverlapping(this, BoxInfo.getSide(rect, side)) != null)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Writes the point of the segment nearest to the given point into closestPoint and
		/// returns its distance from the given point.
		/// </summary>
		public virtual double calculateClosestPointOnSegment(java.awt.Point point, java.awt.Point closestPoint)
		{
			double dx = endPoint.x - startPoint.x, dy = endPoint.y - startPoint.y;
			double lengthSquare = dx * dx + dy * dy;
			double t = lengthSquare == 0 ? 0 : ((point.x - startPoint.x) * dx + (point.y - startPoint.y) * dy) / lengthSquare;
			t = System.Math.Max(0, System.Math.Min(1, t));
			closestPoint.setLocation((int) System.Math.Round(startPoint.x + t * dx), (int) System.Math.Round(startPoint.y + t * dy));
			return GraphicalUtil.distance(point, closestPoint);
		}

		public static java.awt.Rectangle getBounds(java.awt.Point first, java.awt.Point second)
		{
			if (first == null || second == null)
			{
				return null;
			}
			return new java.awt.Rectangle(System.Math.Min(first.x, second.x), System.Math.Min(first.y, second.y), System.Math.Abs(first.x - second.x), System.Math.Abs(first.y - second.y));
		}

		public static double getSegmentLength(java.awt.Point first, java.awt.Point second)
		{
			return GraphicalUtil.distance(first, second);
		}

		public static java.awt.Point getSegmentCenter(java.awt.Point first, java.awt.Point second)
		{
			return GraphicalUtil.center(first, second);
		}

		/// <summary>
		/// The point at the given fraction of the way from first to second.
		/// </summary>
		public static java.awt.Point getPointOnSegment(java.awt.Point first, java.awt.Point second, double fraction)
		{
			return new java.awt.Point((int) System.Math.Round(first.x + (second.x - first.x) * fraction), (int) System.Math.Round(first.y + (second.y - first.y) * fraction));
		}

		/// <summary>
		/// True when the point lies within proximity of the segment from first to second.
		/// </summary>
		public static bool pointBelongToSegment(java.awt.Point point, java.awt.Point first, java.awt.Point second, int proximity)
		{
			if (point == null || first == null || second == null)
			{
				return false;
			}
			return new PlaneSegment(first, second).calculateClosestPointOnSegment(point, new java.awt.Point()) <= proximity;
		}

		/// <summary>
		/// The common part of two segments: a single point where they cross, the shared piece when
		/// they lie on one line, or null when they do not meet.
		/// </summary>
		public static PlaneSegment getOverlapping(PlaneSegment first, PlaneSegment second)
		{
			if (first == null || second == null || !first.isValid() || !second.isValid())
			{
				return null;
			}
			java.awt.Point a = first.startPoint, b = first.endPoint, c = second.startPoint, d = second.endPoint;
			long d1 = cross(c, d, a), d2 = cross(c, d, b), d3 = cross(a, b, c), d4 = cross(a, b, d);
			if (d1 == 0 && d2 == 0)
			{
				// on one line: the shared piece along the longer axis
				bool alongX = System.Math.Abs(b.x - a.x) + System.Math.Abs(d.x - c.x) >= System.Math.Abs(b.y - a.y) + System.Math.Abs(d.y - c.y);
				java.awt.Point from = null, to = null;
				java.awt.Point[] candidates = new java.awt.Point[] { a, b, c, d };
				for (int i = 0; i < candidates.Length; i++)
				{
					java.awt.Point p = candidates[i];
					if (!(within(p, a, b, alongX) && within(p, c, d, alongX)))
					{
						continue;
					}
					if (from == null || key(p, alongX) < key(from, alongX))
					{
						from = p;
					}
					if (to == null || key(p, alongX) > key(to, alongX))
					{
						to = p;
					}
				}
				return from == null ? null : new PlaneSegment(new java.awt.Point(from), new java.awt.Point(to));
			}
			if (((d1 > 0 && d2 > 0) || (d1 < 0 && d2 < 0)) || ((d3 > 0 && d4 > 0) || (d3 < 0 && d4 < 0)))
			{
				return null;
			}
			java.awt.Point crossing = new PlaneLine(a, b).getIntersection(new PlaneLine(c, d));
			if (crossing == null)
			{
				crossing = d1 == 0 ? a : (d2 == 0 ? b : (d3 == 0 ? c : d));
			}
			return new PlaneSegment(crossing);
		}

		/// <summary>
		/// The projections of the segments on the x axis (true) or the y axis (false).
		/// </summary>
		public static java.util.ArrayList getProjections(java.util.ArrayList segments, bool onX)
		{
			java.util.ArrayList projections = new java.util.ArrayList();
			for (int i = 0; i < segments.size(); i++)
			{
				PlaneSegment segment = (PlaneSegment) segments.get(i);
				projections.add(onX ? segment.getXProjection() : segment.getYProjection());
			}
			return projections;
		}

		private static long cross(java.awt.Point o, java.awt.Point p, java.awt.Point q)
		{
			return (long) (p.x - o.x) * (q.y - o.y) - (long) (p.y - o.y) * (q.x - o.x);
		}

		private static int key(java.awt.Point p, bool alongX)
		{
			return alongX ? p.x : p.y;
		}

		private static bool within(java.awt.Point p, java.awt.Point first, java.awt.Point second, bool alongX)
		{
			int k = key(p, alongX);
			return k >= System.Math.Min(key(first, alongX), key(second, alongX)) && k <= System.Math.Max(key(first, alongX), key(second, alongX));
		}

		public override string ToString()
		{
			return "[" + startPoint + " - " + endPoint + "]";
		}
	}
}
