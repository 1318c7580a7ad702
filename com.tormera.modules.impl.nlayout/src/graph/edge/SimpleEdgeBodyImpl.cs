using System;
using com.tormera.modules.nlayout.graph.edge;
using PlaneSegment = com.tormera.modules.nlayout.geometry.PlaneSegment;
using ArrayList = java.util.ArrayList;
using Iterator = java.util.Iterator;
using Point = java.awt.Point;
using Rectangle = java.awt.Rectangle;

namespace com.tormera.modules.impl.nlayout.graph.edge
{
	/// <summary>
	/// An edge body kept as a list of segments. The first segment leaves the start (its out
	/// point), the last one enters the end (its in point). Line segments are the core of the body;
	/// boxes are adornments: getTemplate and separateSceleton take them out, completeBody puts them
	/// back along the core.
	/// </summary>
	public class SimpleEdgeBodyImpl : SimpleEdgeBody
	{
		private ArrayList mySegments;

		public SimpleEdgeBodyImpl(ArrayList segments)
		{
			mySegments = new ArrayList();
			if (segments != null)
				mySegments.addAll(segments);
		}

		public virtual Iterator segments()
		{
			return mySegments.iterator();
		}

		public virtual Iterator coreSegments()
		{
			return getCoreSegments().iterator();
		}

		private ArrayList getCoreSegments()
		{
			ArrayList core = new ArrayList();
			for (int i = 0; i < mySegments.size(); i++)
				if (isLine(mySegments.get(i)))
					core.add(mySegments.get(i));
			return core;
		}

		private static bool isLine(object segment)
		{
			return segment is EdgeSegmentLine;
		}

		public virtual int getSegmentsAmount()
		{
			return mySegments.size();
		}

		public virtual int getCoreSegmentsAmount()
		{
			return getCoreSegments().size();
		}

		public virtual EdgeSegment getSegmentWithNo(int segmentNo)
		{
			return (segmentNo < 0 || segmentNo >= mySegments.size()) ? null : (EdgeSegment) mySegments.get(segmentNo);
		}

		public virtual EdgeSegment getFirstCoreSegment()
		{
			ArrayList core = getCoreSegments();
			return core.size() == 0 ? null : (EdgeSegment) core.get(0);
		}

		public virtual EdgeSegment getLastCoreSegment()
		{
			ArrayList core = getCoreSegments();
			return core.size() == 0 ? null : (EdgeSegment) core.get(core.size() - 1);
		}

		public virtual EdgeSegmentLine getLongestLineSegment()
		{
			EdgeSegmentLine longest = null;
			ArrayList core = getCoreSegments();
			for (int i = 0; i < core.size(); i++)
			{
				EdgeSegmentLine line = (EdgeSegmentLine) core.get(i);
				if (((EdgeSegment) line).isValid() && (longest == null || line.getLength() > longest.getLength()))
					longest = line;
			}
			return longest;
		}

		/// <summary> The pieces where the body leaves its start. </summary>
		public virtual PlaneSegment[] getStartAttachSegment()
		{
			EdgeSegment first = getSegmentWithNo(0);
			return first == null ? null : first.getOutSegments();
		}

		/// <summary> The pieces where the body enters its end. </summary>
		public virtual PlaneSegment[] getEndAttachSegment()
		{
			EdgeSegment last = getSegmentWithNo(mySegments.size() - 1);
			return last == null ? null : last.getInSegments();
		}

		public virtual void addSegment(EdgeSegment segment)
		{
			mySegments.add(segment);
		}

		public virtual void addSegment(int segmentNo, EdgeSegment segment)
		{
			mySegments.add(Math.Max(0, Math.Min(segmentNo, mySegments.size())), segment);
		}

		public virtual void removeSegment(EdgeSegment segment)
		{
			for (int i = 0; i < mySegments.size(); i++)
			{
				if (mySegments.get(i) == segment)
				{
					mySegments.remove(i);
					return;
				}
			}
		}

		/// <summary>
		/// Removes the segments whose numbers lie in the given range, both ends included. A range
		/// that reaches past the first or last segment removes nothing.
		/// </summary>
		public virtual void removeSegments(com.tormera.modules.nlayout.geometry.LineSegment numbers)
		{
			int from = (int) numbers.getMin();
			int to = (int) numbers.getMax();
			if (from < 0 || to >= mySegments.size())
				return;
			for (int i = to; i >= from; i--)
				mySegments.remove(i);
		}

		public virtual void processSegments(EdgeSegmentActor actor)
		{
			if (actor == null)
				return;
			Iterator it = mySegments.iterator();
			while (it.hasNext())
			{
				EdgeSegment segment = (EdgeSegment) it.next();
				if (actor.checkCondition(segment))
					actor.doAction(it, segment);
			}
		}

		public virtual void clear()
		{
			mySegments.clear();
		}

		public virtual bool isEmpty()
		{
			return mySegments.size() == 0;
		}

		public virtual bool isValid()
		{
			if (getCoreSegmentsAmount() == 0)
				return false;
			for (int i = 0; i < mySegments.size(); i++)
			{
				EdgeSegment segment = (EdgeSegment) mySegments.get(i);
				if (segment == null || !segment.isValid())
					return false;
			}
			return true;
		}

		/// <summary> True when the point lies on one of the core segments. </summary>
		public virtual bool dealsWithPoint(Point point)
		{
			ArrayList core = getCoreSegments();
			for (int i = 0; i < core.size(); i++)
				if (((EdgeSegmentLine) core.get(i)).pointDealsWithSegment(point, EdgeRepresentationManager.getPointProximity()))
					return true;
			return false;
		}

		public virtual bool intersectsWithRectangle(Rectangle rect)
		{
			for (int i = 0; i < mySegments.size(); i++)
			{
				EdgeSegment segment = (EdgeSegment) mySegments.get(i);
				if (segment != null && segment.isValid() && segment.intersectsWithRectangle(rect))
					return true;
			}
			return false;
		}

		public virtual Rectangle getBounds()
		{
			Rectangle bounds = null;
			for (int i = 0; i < mySegments.size(); i++)
			{
				EdgeSegment segment = (EdgeSegment) mySegments.get(i);
				Rectangle r = (segment == null || !segment.isValid()) ? null : segment.getBounds();
				if (r == null)
					continue;
				if (bounds == null)
					bounds = new Rectangle(r);
				else
					bounds.add(r);
			}
			return bounds;
		}

		public virtual void applyParallelTranslation(Point moveVector)
		{
			if (moveVector == null)
				return;
			for (int i = 0; i < mySegments.size(); i++)
				((EdgeSegment) mySegments.get(i)).applyParallelTranslation(moveVector);
		}

		public virtual ArrayList getStructureCopy()
		{
			ArrayList copy = new ArrayList();
			for (int i = 0; i < mySegments.size(); i++)
				copy.add(((EdgeSegment) mySegments.get(i)).getCopy());
			return copy;
		}

		public virtual SimpleEdgeBody getCopy()
		{
			return new SimpleEdgeBodyImpl(getStructureCopy());
		}

		/// <summary>
		/// The kind of each segment in order, without positions: what completeBody needs to put
		/// the adornments back.
		/// </summary>
		public virtual ArrayList getTemplate()
		{
			ArrayList template = new ArrayList();
			for (int i = 0; i < mySegments.size(); i++)
				template.add(((EdgeSegment) mySegments.get(i)).getTemplate());
			return template;
		}

		/// <summary>
		/// Leaves only the core: adornments are taken out and each line starts where the line
		/// before it ends.
		/// </summary>
		public virtual void separateSceleton()
		{
			ArrayList core = getCoreSegments();
			for (int i = 1; i < core.size(); i++)
			{
				EdgeSegmentLine previous = (EdgeSegmentLine) core.get(i - 1);
				EdgeSegmentLine line = (EdgeSegmentLine) core.get(i);
				if (previous.getInPoint() != null && !previous.getInPoint().Equals(line.getOutPoint()))
					line.setOutPoint(new Point(previous.getInPoint()));
			}
			mySegments = core;
		}

		/// <summary>
		/// Puts the template's adornments back at their places and lays each along the line next
		/// to it.
		/// </summary>
		public virtual void completeBody(ArrayList template)
		{
			if (template == null)
				return;
			for (int i = 0; i < template.size(); i++)
			{
				EdgeSegment adornment = (EdgeSegment) template.get(i);
				if (adornment == null || isLine(adornment))
					continue;
				adornment = adornment.getCopy();
				int at = Math.Min(i, mySegments.size());
				mySegments.add(at, adornment);
				EdgeSegmentLine neighbour = (EdgeSegmentLine) (at > 0 && isLine(mySegments.get(at - 1)) ? mySegments.get(at - 1) : (at + 1 < mySegments.size() && isLine(mySegments.get(at + 1)) ? mySegments.get(at + 1) : null));
				if (neighbour == null)
					continue;
				if (adornment is EdgeSegmentRotatedBox)
					((EdgeSegmentRotatedBox) adornment).attachToLineSegment(neighbour);
				else if (adornment is EdgeSegmentStableBox)
					((EdgeSegmentStableBox) adornment).setPosition(new Point(at > 0 ? neighbour.getInPoint() : neighbour.getOutPoint()));
			}
		}

		/// <summary>
		/// Joins neighbouring line segments that lie on one straight line, and drops lines of no
		/// length while others remain.
		/// </summary>
		public virtual void mergeOneLineSegments()
		{
			for (int i = 0; i + 1 < mySegments.size(); )
			{
				EdgeSegmentLine first = mySegments.get(i) as EdgeSegmentLine;
				EdgeSegmentLine second = mySegments.get(i + 1) as EdgeSegmentLine;
				if (first == null || second == null || !((EdgeSegment) first).isValid() || !((EdgeSegment) second).isValid())
				{
					i++;
					continue;
				}
				Point a = first.getOutPoint(), b = first.getInPoint(), c = second.getInPoint();
				bool collinear = (long) (b.x - a.x) * (c.y - a.y) - (long) (b.y - a.y) * (c.x - a.x) == 0;
				bool sameWay = (long) (b.x - a.x) * (c.x - b.x) + (long) (b.y - a.y) * (c.y - b.y) >= 0;
				if (b.Equals(second.getOutPoint()) && collinear && sameWay)
				{
					first.setInPoint(new Point(c));
					mySegments.remove(i + 1);
				}
				else
				{
					i++;
				}
			}
		}

		public virtual void paint(java.awt.Graphics g)
		{
			for (int i = 0; i < mySegments.size(); i++)
				((EdgeSegment) mySegments.get(i)).paint(g);
		}

		public override string ToString()
		{
			return "SimpleEdgeBodyImpl" + mySegments.size();
		}
	}
}
