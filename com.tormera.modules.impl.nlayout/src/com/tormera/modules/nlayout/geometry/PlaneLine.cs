namespace com.tormera.modules.nlayout.geometry
{
	/// <summary>
	/// The unbounded line through two points, directed from the first to the second; phi is the
	/// angle of that direction.
	/// </summary>
	public class PlaneLine
	{
		private java.awt.Point first;
		private java.awt.Point second;

		public PlaneLine(java.awt.Point first, java.awt.Point second)
		{
			this.first = first;
			this.second = second;
		}

		public virtual bool isValid()
		{
			return first != null && second != null && (first.x != second.x || first.y != second.y);
		}

		public virtual double getLength()
		{
			return GraphicalUtil.distance(first, second);
		}

		public virtual double cosPHY()
		{
			return (second.x - first.x) / getLength();
		}

		public virtual double sinPHY()
		{
			return (second.y - first.y) / getLength();
		}

		public virtual double ctgPHY()
		{
			return (double) (second.x - first.x) / (double) (second.y - first.y);
		}

		/// <summary>
		/// Where the two lines cross, rounded to whole coordinates; null for parallel lines.
		/// </summary>
		public virtual java.awt.Point getIntersection(PlaneLine line)
		{
			if (line == null || !isValid() || !line.isValid())
			{
				return null;
			}
			double dx1 = second.x - first.x, dy1 = second.y - first.y;
			double dx2 = line.second.x - line.first.x, dy2 = line.second.y - line.first.y;
			double denominator = dx1 * dy2 - dy1 * dx2;
			if (denominator == 0)
			{
				return null;
			}
			double t = ((line.first.x - first.x) * dy2 - (line.first.y - first.y) * dx2) / denominator;
			return new java.awt.Point((int) System.Math.Round(first.x + t * dx1), (int) System.Math.Round(first.y + t * dy1));
		}

		/// <summary>
		/// The points where the line crosses the sides of the rectangle, each point once.
		/// </summary>
		public virtual java.util.ArrayList getIntersectionsWithRect(java.awt.Rectangle rect)
		{
			java.util.ArrayList points = new java.util.ArrayList();
			if (rect == null || !isValid())
			{
				return points;
			}
			for (sbyte side = 12; side <= 18; side += 2)
			{
				PlaneSegment sideSegment = BoxInfo.getSide(rect, side);
				java.awt.Point p = getIntersection(new PlaneLine(sideSegment.getStartPoint(), sideSegment.getEndPoint()));
				if (p != null && sideSegment.pointBelongToSegment(p, 1) && !points.contains(p))
				{
					points.add(p);
				}
			}
			return points;
		}
	}
}
