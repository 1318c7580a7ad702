/*
 * A straight edge segment running from an out point to an in point. Either point may be null; then
 * isValid is false, painting is skipped and the in or out segment query for that end returns null.
 * The stored Points are shared references: the constructor and setters keep them as given, and
 * applyParallelTranslation moves them in place. getCopy duplicates them.
 */
using System;

using com.ms.vjsharp.lang;
using com.tormera.modules.nlayout.geometry;
using com.tormera.modules.nlayout.graph.edge;
using java.awt;
namespace com.tormera.modules.impl.nlayout.graph.edge
{
	public class EdgeSegmentLineImpl : EdgeSegmentImpl
		, EdgeSegmentLine
	{
		private Point inPoint;
		private Point outPoint;

		public EdgeSegmentLineImpl()
			: base(LINE)
		{
		}

		public EdgeSegmentLineImpl(Point outPoint, Point inPoint)
			: base(LINE)
		{
			this.inPoint = inPoint;
			this.outPoint = outPoint;
		}

		public override PlaneSegment[] getInSegments()
		{
			if(this.inPoint == null)
				return null;

			PlaneSegment[] toReturn = new PlaneSegment[1];
			toReturn[0] = new PlaneSegment(this.inPoint);

			return toReturn;
		}

		public override PlaneSegment[] getOutSegments()
		{
			if(this.outPoint == null)
				return null;

			PlaneSegment[] toReturn = new PlaneSegment[1];
			toReturn[0] = new PlaneSegment(this.outPoint);

			return toReturn;
		}

		public virtual Point getOutPoint()
		{ return this.outPoint; }

		public virtual Point getInPoint()
		{ return this.inPoint; }

		public virtual void setOutPoint(Point outPoint)
		{ this.outPoint = outPoint; }

		public virtual void setInPoint(Point inPoint)
		{ this.inPoint = inPoint; }

		/// <summary>
		/// True when the point equals either end. Intersection checks use this to recognise a joint
		/// between segments.
		/// </summary>
		public virtual bool pointDealsWithEnds(Point point)
		{
			if(point == null)
				return false;

			if(point.Equals(this.outPoint))
				return true;
			else if(point.Equals(this.inPoint))
				return true;
			else
				return false;
		}

		public override bool isValid()
		{
			return (this.outPoint != null) && (this.inPoint != null);
		}

		/// <summary>
		/// A segment whose two points coincide counts as both vertical and horizontal; an invalid
		/// segment is neither.
		/// </summary>
		public virtual bool isVertical()
		{
			return isValid() ? (this.outPoint.x == this.inPoint.x): false;
		}

		public virtual bool isHorizontal()
		{
			return isValid() ? (this.outPoint.y == this.inPoint.y): false;
		}

		public override Rectangle getBounds()
		{
			return PlaneSegment.getBounds(this.outPoint, this.inPoint);
		}

		/// <summary>
		/// The template carries only the segment kind and has no points.
		/// </summary>
		public override EdgeSegment getTemplate()
		{
			EdgeSegment toReturn = new EdgeSegmentLineImpl(null, null);
			return toReturn;
		}

		public virtual double getLength()
		{
			return PlaneSegment.getSegmentLength(outPoint, inPoint);
		}

		public override bool intersectsWithRectangle(Rectangle rect)
		{
			PlaneSegment planeSeg = new PlaneSegment(this.outPoint, this.inPoint);
			return planeSeg.intersectsWithRect(rect);
		}

		/// <summary>
		/// Mutates the existing Point objects, so any other holder of them sees the move too. A
		/// null end is skipped.
		/// </summary>
		public override void applyParallelTranslation(Point moveVector)
		{
			if(this.inPoint != null)
			{
				this.inPoint.x += moveVector.x;
				this.inPoint.y += moveVector.y;
			}

			if(this.outPoint != null)
			{
				this.outPoint.x += moveVector.x;
				this.outPoint.y += moveVector.y;
			}
		}

		/// <summary>
		/// proximity is passed on as the tolerance for PlaneSegment.pointBelongToSegment.
		/// </summary>
		public virtual bool pointDealsWithSegment(Point point, int proximity)
		{ return PlaneSegment.pointBelongToSegment(point, this.outPoint, this.inPoint, proximity); }

		public override EdgeSegment getCopy()
		{
			EdgeSegment toReturn = new EdgeSegmentLineImpl(
					this.outPoint != null ? new Point(this.outPoint): null,
					this.inPoint != null ? new Point(this.inPoint): null);

			return toReturn;
		}

		/// <summary>
		/// Draws the line in the current color and each end as a red 1x1 rectangle. Each end's
		/// coordinates appear in blue 9-point Serif text, 10 pixels left of and 3 up from the
		/// point. The previous color is set again at the end.
		/// </summary>
		public override void paint(Graphics g)
		{
			if(this.inPoint == null || this.outPoint == null)
				return;

			Color oldColor = g.getColor();

			g.drawLine(this.outPoint.x, this.outPoint.y, this.inPoint.x, this.inPoint.y);
			g.setColor(Color.red);

			g.drawRect(this.outPoint.x, this.outPoint.y, 1, 1);
			g.drawRect(this.inPoint.x, this.inPoint.y, 1, 1);

			g.setFont(new Font("Serif", Font.PLAIN, 9));
			g.setColor(Color.blue);
			g.drawString(""+this.outPoint.x+","+this.outPoint.y, this.outPoint.x -10, this.outPoint.y -3);
			g.drawString(""+this.inPoint.x+","+this.inPoint.y, this.inPoint.x -10, this.inPoint.y -3);

			g.setColor(oldColor);
		}

		public override string ToString()
		{
			return("EdgeSegmentLineImpl");
		}

	}
}
