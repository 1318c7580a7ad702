/*
 * Tracks, for horizontal strips of height step, the rightmost x already taken by added vertices,
 * edge segments and icons, so that later elements can be pushed right until they clear it. The add
 * overloads turn each element into segments. addSegment pads each segment by nComponentsSpace and
 * raises the value of every strip it touches. The calculateShift overloads read those values back
 * through getMaxX or segmentShift and return how far an element must move. A single-range cache in
 * cachedFrom, cachedTo and cachedMax serves repeated getMaxX queries; addSegment drops it and
 * shift moves it along.
 */
namespace com.tormera.modules.impl.nlayout.alg.legacy
{
	
	
	public sealed class RightBound
	{
		private Optioner options;
		private int left;
		private int step;
		/// <summary>
		/// One MyInteger per strip, where index i covers y from i*step up to (i+1)*step-1; strips
		/// past the end of the list count as left.
		/// </summary>
		private System.Collections.ArrayList bounds;
		/// <summary>
		/// Largest value ever stored in bounds, or left if nothing has been stored; getMaxX returns
		/// it when a query spans every strip.
		/// </summary>
		private int maxRight;
		
		/// <summary>
		/// Strip range of the last getMaxX result, paired with cachedTo and cachedMax; -1 marks the
		/// cache as empty.
		/// </summary>
		private int cachedFrom;
		
		private int cachedTo;
		
		private int cachedMax;
		
		public RightBound(Optioner optioner, int startX)
		{
			bounds = new System.Collections.ArrayList();
			options = optioner;
			left = startX;
			step = options.rightBoundStep;
			maxRight = left;
			cachedFrom = - 1;
		}
		
		
		public void  shift(int shiftx)
		{
			// Every strip moves by the same amount, so shifting cachedMax as well keeps the cache
			// valid.
			for (int i = 0; i < bounds.Count; i++)
			{
				((MyInteger) bounds[i]).value = ((MyInteger) bounds[i]).value + shiftx;
			}
			left += shiftx;
			maxRight += shiftx;
			if (cachedFrom >= 0)
			{
				cachedMax += shiftx;
			}
		}
		
		
		public void  add(Vertex v)
		{
			RightBound enclosing_instance = this;
			// A vertex is recorded as a vertical segment along its right side, widened by its
			// extension margins.
			int x1 = v.getRight() + v.rightExt;
			int y1 = v.getTop() - v.topExt;
			int y2 = v.getBottom() + v.bottomExt;
			enclosing_instance.addSegment(x1, y1, x1, y2);
		}
		
		
		public void  add(Edge e)
		{
			RightBound enclosing_instance = this;
			// Each consecutive pair of points is one segment, so an edge with fewer than two
			// points adds nothing.
			for (int i = 0; i < e.getPointCount() - 1; i++)
			{
				com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point p1 = e.getPointAt(i);
				com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point p2 = e.getPointAt(i + 1);
				enclosing_instance.addSegment(p1.x, p1.y, p2.x, p2.y);
			}
		}
		
		
		public void  add(Icon i)
		{
			RightBound enclosing_instance = this;
			int x1 = i.getRight();
			int y1 = i.getTop();
			int y2 = i.getBottom();
			enclosing_instance.addSegment(x1, y1, x1, y2);
		}
		
		
		public int getMaxX(int y1, int y2)
		{
			// Negative y is treated as 0, so anything above the origin falls into strip 0; with
			// step 10, y from 25 to 73 gives strips 2 to 7.
			y1 = System.Math.Max(y1, 0);
			y2 = System.Math.Max(y2, 0);
			int ymin = System.Math.Min(y1, y2);
			int ymax = System.Math.Max(y1, y2);
			int imin = ymin / step;
			int imax = ymax / step;
			// A range that runs from strip 0 past the last stored strip covers all of them, so
			// maxRight answers without a scan and without touching the cache.
			if (imin == 0 && imax >= bounds.Count - 1)
			{
				return maxRight;
			}
			// The range lies entirely below the stored strips, where nothing has been added.
			if (imin >= bounds.Count)
			{
				return left;
			}
			imax = System.Math.Min(imax, bounds.Count - 1);
			if (cachedFrom == imin && cachedTo == imax)
			{
				return cachedMax;
			}
			// Ranges over four strips that overlap the cached range by more than half are answered
			// by scanning only the strips outside the cache; for a cache of 2..9 and a query of
			// 3..10, the overlap is 3..9, 2*6 > 7, and only strip 10 is read first.
			if (imax - imin > 4 && cachedFrom >= 0)
			{
				int l1, l2;
				l1 = System.Math.Max(imin, cachedFrom);
				l2 = System.Math.Min(imax, cachedTo);
				if (2 * (l2 - l1) > imax - imin)
				{
					int m;
					m = left;
					for (int i = imin; i < cachedFrom; i++)
					{
						MyInteger l = (MyInteger) bounds[i];
						m = System.Math.Max(m, l.value);
					}
					for (int i = cachedTo + 1; i <= imax; i++)
					{
						MyInteger l = (MyInteger) bounds[i];
						m = System.Math.Max(m, l.value);
					}
					// Every overlap strip lies in the cached range, so none exceeds cachedMax; if
					// m already reaches cachedMax the overlap is skipped, and otherwise the scan
					// stops as soon as m hits it.
					if (m < cachedMax)
					{
						for (int j = l1; j <= l2; j++)
						{
							MyInteger l = (MyInteger) bounds[j];
							m = System.Math.Max(l.value, m);
							if (m == cachedMax)
							{
								break;
							}
						}
					}
					cachedFrom = imin;
					cachedTo = imax;
					cachedMax = m;
					return m;
				}
			}
			int max;
			// Starting from left means a range whose strips are all below left still reports left.
			max = left;
			for (int i = imin; i <= imax; i++)
			{
				MyInteger l = (MyInteger) bounds[i];
				max = System.Math.Max(max, l.value);
			}
			cachedFrom = imin;
			cachedTo = imax;
			cachedMax = max;
			return max;
		}
		
		
		public int calculateShift(Vertex v)
		{
			int y1 = v.getTop();
			int y2 = v.getBottom();
			// A positive result is how far the vertex must move right to clear the boundary; a
			// negative result is the free gap.
			int r = getMaxX(y1, y2) - v.getLeft();
			return r;
		}
		
		
		public int calculateShift(Edge e)
		{
			RightBound enclosing_instance = this;
			// Takes the maximum over all segments; an edge with fewer than two points returns
			// Int32.MinValue.
			int r = System.Int32.MinValue;
			for (int i = 0; i < e.getPointCount() - 1; i++)
			{
				com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point p1 = e.getPointAt(i);
				com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point p2 = e.getPointAt(i + 1);
				r = System.Math.Max(r, enclosing_instance.segmentShift(p1.x, p1.y, p2.x, p2.y));
			}
			int _r = r;
			return _r;
		}
		
		
		public int calculateShift(Icon i)
		{
			int y1 = i.getTop();
			int y2 = i.getBottom();
			int r = getMaxX(y1, y2) - i.getLeft();
			return r;
		}
		
		
		public int getBottom()
		{
			// Height covered by the stored strips, always a multiple of step.
			int b = bounds.Count * step;
			return b;
		}
		
		
		public int getLeft()
		{
			return left;
		}
		
		
		private int segmentShift(int x1, int y1, int x2, int y2)
		{
			RightBound enclosing_instance = this;
			y1 = System.Math.Max(y1, 0);
			y2 = System.Math.Max(y2, 0);
			int xMin = System.Math.Min(x1, x2);
			if (y1 == y2)
			{
				// A horizontal segment lies in one strip and is compared using its leftmost end.
				int i = y1 / step;
				int r = enclosing_instance.boundValueAt(i);
				return r - xMin;
			}
			if (y1 > y2)
			{
				int t = y1;
				y1 = y2;
				y2 = t;
				
				t = x1;
				x1 = x2;
				x2 = t;
				
			}
			int i1 = y1 / step;
			int i2 = y2 / step;
			int r1 = System.Int32.MinValue;
			for (int i = i1; i <= i2; i++)
			{
				int y;
				// Takes the strip edge where the segment is furthest left: the top edge when x
				// grows going down, otherwise the bottom edge. At the first or last strip that y
				// can lie beyond the segment's end, so the interpolated x is clamped to xMin.
				y = (x1 <= x2)?i * step:(i + 1) * step;
				int x = (((y - y1) * x2) + ((y2 - y) * x1)) / (y2 - y1);
				x = System.Math.Max(x, xMin);
				int r = enclosing_instance.boundValueAt(i);
				r1 = System.Math.Max(r1, r - x);
			}
			return r1;
		}
		
		
		private void  addSegment(int x1, int y1, int x2, int y2)
		{
			RightBound enclosing_instance = this;
			y1 = System.Math.Max(y1, 0);
			y2 = System.Math.Max(y2, 0);
			// A new segment may raise strips inside the cached range, so the cache is dropped.
			cachedFrom = - 1;
			// Pads the segment to the right and, further below, at both vertical ends, so later
			// elements keep that distance.
			x1 += options.nComponentsSpace;
			x2 += options.nComponentsSpace;
			int xMax = System.Math.Max(x1, x2);
			if (y1 == y2)
			{
				// A horizontal segment becomes a vertical one at its right end, covering the
				// padded height.
				y1 = System.Math.Max(0, y1 - options.nComponentsSpace);
				y2 += options.nComponentsSpace;
				x1 = x2 = System.Math.Max(x1, x2);
			}
			else
			{
				if (y2 < y1)
				{
					int t = y1;
					y1 = y2;
					y2 = t;
					
					t = x1;
					x1 = x2;
					x2 = t;
					
				}
				// Extends a sloped segment by the spacing at both ends along its own direction,
				// with the top clamped to 0.
				int yy1 = System.Math.Max(0, y1 - options.nComponentsSpace);
				int yy2 = y2 + options.nComponentsSpace;
				int xx1 = (((yy1 - y1) * x2) + ((y2 - yy1) * x1)) / (y2 - y1);
				int xx2 = (((yy2 - y1) * x2) + ((y2 - yy2) * x1)) / (y2 - y1);
				x1 = xx1;
				x2 = xx2;
				y1 = yy1;
				y2 = yy2;
			}
			int i1 = y1 / step;
			int i2 = y2 / step;
			for (int i = i1; i <= i2; i++)
			{
				int x;
				if (x1 != x2)
				{
					// Uses the strip edge where the segment is furthest right, capped at xMax
					// because the extended ends can reach past the original segment.
					int y = (x2 <= x1)?i * step:(i + 1) * step;
					x = (((y - y1) * x2) + ((y2 - y) * x1)) / (y2 - y1);
					x = System.Math.Min(x, xMax);
				}
				else
				{
					x = x1;
				}
				MyInteger m = enclosing_instance.boundAt(i);
				// Strip values only grow, and maxRight follows the largest value written.
				if (x > m.value)
				{
					m.value = x;
					maxRight = System.Math.Max(maxRight, x);
				}
			}
		}
		
		
		/// <summary>
		/// Grows the list with strips holding left up to index, so the strips stay contiguous from
		/// 0.
		/// </summary>
		private MyInteger boundAt(int index)
		{
			while (index >= bounds.Count)
			{
				bounds.Add(new MyInteger(left));
			}
			MyInteger m = (MyInteger) bounds[index];
			return m;
		}
		
		
		/// <summary>
		/// Unlike boundAt, this treats strips past the end as left without growing the list.
		/// </summary>
		private int boundValueAt(int index)
		{
			if (index >= bounds.Count)
				return left;
			return ((MyInteger) bounds[index]).value;
		}
		
		/// <summary>
		/// The copy is shallow: it shares the same bounds list and MyInteger objects, so adding to
		/// either instance changes both.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough()]
		public new System.Object MemberwiseClone()
		{
			return base.MemberwiseClone();
		}
		
		[System.Diagnostics.DebuggerStepThrough()]
		public override System.String ToString()
		{
			System.String r = this.GetType().FullName + "@" + this.GetHashCode().ToString("x");
			return r;
		}
	}
}
