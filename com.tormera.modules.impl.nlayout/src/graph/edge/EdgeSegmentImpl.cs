/*
 * Abstract base for all edge segments. It fixes the segment kind as an sbyte type code chosen at
 * construction, and declares the geometry, copy and paint operations that each segment kind
 * supplies.
 */
using com.ms.vjsharp.lang;
using com.tormera.modules.nlayout.graph.edge;
using java.awt;
namespace com.tormera.modules.impl.nlayout.graph.edge
{
	public abstract class EdgeSegmentImpl : EdgeSegment
	{
//-------------------------- The types of segments -------------------------
			// first kind of the segments
		public const sbyte LINE = 5;

			// second kind of the segments
		public const sbyte STABLE_BOX = 3;
		public const sbyte ROTATED_BOX = 17;

			// third kind of the segments
		public const sbyte ARC = 42;
//--------------------------------------------------------------------------
		protected sbyte myType = LINE;

		public abstract Rectangle getBounds();
		public abstract EdgeSegment getTemplate();

		/// <summary>
		/// The type is stored without checking; typeIsValid tests a code against the known kinds.
		/// </summary>
		public EdgeSegmentImpl(sbyte type)
		{
			myType = type;
		}

		public abstract com.tormera.modules.nlayout.geometry.PlaneSegment[] getInSegments();

		public abstract com.tormera.modules.nlayout.geometry.PlaneSegment[] getOutSegments();

		public virtual bool typeIsValid(sbyte type)
		{
			// Only LINE, STABLE_BOX, ROTATED_BOX and ARC pass.
			return (type == LINE)||
				   (type == STABLE_BOX)||
				   (type == ROTATED_BOX)||
				   (type == ARC);
		}

		public virtual sbyte getType()
		{ return this.myType; }

		public abstract void applyParallelTranslation(Point moveVector);

		public abstract bool intersectsWithRectangle(Rectangle rect);

		public abstract EdgeSegment getCopy();

		public abstract bool isValid();

		public abstract void paint(Graphics g);

	}
}
