namespace com.tormera.modules.nlayout.geometry
{
	/// <summary>
	/// A closed interval [min, max] on one axis. The ends may be given in either order.
	/// </summary>
	public class LineSegment
	{
		private float min;
		private float max;

		public LineSegment(float first, float second)
		{
			min = System.Math.Min(first, second);
			max = System.Math.Max(first, second);
		}

		public LineSegment(float point) : this(point, point)
		{
		}

		public LineSegment(LineSegment segment) : this(segment.min, segment.max)
		{
		}

		public virtual float getMin()
		{
			return min;
		}

		public virtual float getMax()
		{
			return max;
		}

		public virtual void setMin(float min)
		{
			this.min = min;
		}

		public virtual void setMax(float max)
		{
			this.max = max;
		}

		public virtual float getCenter()
		{
			return (min + max) / 2;
		}

		public virtual float getLength()
		{
			return max - min;
		}

		public virtual bool isValid()
		{
			return min <= max;
		}

		public virtual LineSegment getCopy()
		{
			return new LineSegment(this);
		}

		public virtual bool pointBelongToSegment(float point)
		{
			return point >= min && point <= max;
		}

		/// <summary>
		/// How far the point lies outside: negative before min, positive after max, 0 inside.
		/// </summary>
		public virtual float getDistance(float point)
		{
			return point < min ? point - min : (point > max ? point - max : 0f);
		}

		public virtual bool intersectsWithAnotherSegment(LineSegment segment)
		{
			return segment != null && segment.min <= max && min <= segment.max;
		}

		/// <summary>
		/// The length that [start1, end1] and [start2, end2] share; 0 when they are apart.
		/// </summary>
		public static float getIntersectionAmount(float start1, float end1, float start2, float end2)
		{
			float amount = System.Math.Min(System.Math.Max(start1, end1), System.Math.Max(start2, end2)) - System.Math.Max(System.Math.Min(start1, end1), System.Math.Min(start2, end2));
			return amount > 0 ? amount : 0f;
		}

		/// <summary>
		/// Removes from the list every segment that fails the filter's condition; when none passes,
		/// the list stays as it is.
		/// </summary>
		public static void filterSegments(java.util.List segments, LineSegmentFilter filter)
		{
			java.util.ArrayList passed = new java.util.ArrayList();
			for (int i = 0; i < segments.size(); i++)
			{
				if (filter.checkCondition((LineSegment) segments.get(i)))
				{
					passed.add(segments.get(i));
				}
			}
			if (passed.size() > 0)
			{
				segments.clear();
				segments.addAll(passed);
			}
		}

		public static LineSegment getMaxLengthSegment(java.util.List segments)
		{
			LineSegment result = null;
			for (int i = 0; i < segments.size(); i++)
			{
				LineSegment segment = (LineSegment) segments.get(i);
				if (result == null || segment.getLength() > result.getLength())
				{
					result = segment;
				}
			}
			return result;
		}

		public override string ToString()
		{
			return "[" + min + ", " + max + "]";
		}
	}
}
