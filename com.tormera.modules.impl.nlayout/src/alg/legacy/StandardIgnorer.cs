/*
 * Decides whether an overlap between two layout elements should be tolerated, based on the Edge,
 * Icon or Vertex each one wraps. It ignores overlaps between segments of the same edge, between an
 * icon and its own segment or that segment's end points, between an icon and the vertex it is
 * placed near, and between an edge and its end vertices. Any other pair is reported as a conflict.
 */
namespace com.tormera.modules.impl.nlayout.alg.legacy
{
	
	
	public sealed class StandardIgnorer:com.tormera.modules.impl.nlayout.alg.legacy.geometry.ConflictIgnorer
	{
		
		public bool ignoreConflict(com.tormera.modules.impl.nlayout.alg.legacy.geometry.Element e1, com.tormera.modules.impl.nlayout.alg.legacy.geometry.Element e2)
		{
			bool r = true;
			System.Object o1 = e1.getObject();
			System.Object o2 = e2.getObject();
			if (o1 is Edge && o2 is Edge)
			{
				return o1 == o2;
			}
			// Swapping puts any icon into o1 so each icon case is handled once; e1 and e2 are not
			// swapped, so the edge's element is found again by its object.
			if (o2 is Icon)
			{
				System.Object o = o1;
				o1 = o2;
				o2 = o;
			}
			if (o1 is Icon)
			{
				Icon icon = (Icon) o1;
				if (o2 is Edge)
				{
					if ((System.Object) icon.getParent() != o2)
						return false;
					Edge edge = (Edge) o2;
					int index = icon.getSegment();
					com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point p1 = edge.getPointAt(index);
					com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point p2 = edge.getPointAt(index + 1);
					// Picks whichever argument wraps the edge.
					com.tormera.modules.impl.nlayout.alg.legacy.geometry.Element e = (e1.getObject() != o2)?e2:e1;
					if (e is com.tormera.modules.impl.nlayout.alg.legacy.geometry.Line)
					{
						com.tormera.modules.impl.nlayout.alg.legacy.geometry.Line line = (com.tormera.modules.impl.nlayout.alg.legacy.geometry.Line) e;
						bool l1 = line.getX1() == p1.x && line.getY1() == p1.y;
						bool l2 = line.getX2() == p2.x && line.getY2() == p2.y;
						// The icon's own segment is always ignored, whichever way round it was
						// stored.
						if (l1 && l2)
							return true;
						bool l12 = line.getX1() == p2.x && line.getY1() == p2.y;
						bool l22 = line.getX2() == p1.x && line.getY2() == p1.y;
						if (l12 && l22)
							return true;
						// A segment that shares an end point with the icon's segment is ignored
						// only when it does not cross the icon's rectangle, since r is true here.
						return (l1 || l12 || l22 || l2) && com.tormera.modules.impl.nlayout.alg.legacy.geometry.Geometer.lineCrossGRectangle(line, icon) != r;
					}
					else if (e is com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point)
					{
						// A bend point conflicts unless it is one end of the icon's segment.
						return e.Equals(p1) || e.Equals(p2);
					}
					else
					{
						throw new System.SystemException("STDI001");
					}
				}
				else if (o2 is Vertex)
				{
					// Only icons near the source or the destination are tied to a vertex; a
					// MediumPos icon falls through and returns false.
					int pos = icon.getHorPos();
					if (pos == Icon.NearSrcPos)
					{
						return (System.Object) icon.getParent().vertex1 == o2;
					}
					else if (pos == Icon.NearDstPos)
					{
						return (System.Object) icon.getParent().vertex2 == o2;
					}
				}
				else
				{
					return false;
				}
			}
			// A vertex–edge pair, in either order, is ignored when the vertex is one of the edge's
			// ends.
			if (o1 is Vertex && o2 is Edge)
			{
				Vertex v = (Vertex) o1;
				Edge e = (Edge) o2;
				return v == e.vertex1 || v == e.vertex2;
			}
			if (o1 is Edge && o2 is Vertex)
			{
				Vertex v = (Vertex) o2;
				Edge e = (Edge) o1;
				return v == e.vertex1 || v == e.vertex2;
			}
			return false;
		}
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
