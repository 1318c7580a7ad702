/*
 * The common contract for the pieces of an edge body: bounds, a template, in and out attach
 * geometry as PlaneSegment arrays, an sbyte type code, translation, copying and painting.
 */
using com.tormera.modules.nlayout.graph.edge;
using java.awt;

namespace com.tormera.modules.nlayout.graph.edge
{
	public interface EdgeSegment
	{
		Rectangle getBounds();
		EdgeSegment getTemplate();
		com.tormera.modules.nlayout.geometry.PlaneSegment[] getInSegments();
		com.tormera.modules.nlayout.geometry.PlaneSegment[] getOutSegments();
		bool typeIsValid(sbyte type);
		sbyte getType();
		void applyParallelTranslation(Point moveVector);
		bool intersectsWithRectangle(Rectangle rect);
		EdgeSegment getCopy();
		bool isValid();
		void paint(Graphics g);
	}
}

namespace com.tormera.modules.nlayout.graph.edge
{
	public abstract class EdgeSegment_Fields
	{
		/// <summary>
		/// esLine has the sbyte type that getType returns and typeIsValid takes.
		/// </summary>
		public const sbyte esLine = 5;
	}
}
