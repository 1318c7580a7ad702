/*
 * A box-shaped EdgeSegment with a size, corners looked up by an sbyte name, and separate
 * BoxAttachPermission objects for in and out, parallel to Edge's start and end permissions.
 */
using com.tormera.modules.nlayout.geometry;
using com.tormera.modules.nlayout.graph.edge;
using java.awt;

namespace com.tormera.modules.nlayout.graph.edge
{
	public interface EdgeSegmentBox : com.tormera.modules.nlayout.graph.edge.EdgeSegment
	{
		Point getCorner(sbyte cornerName);
		void setSize(Dimension size);
		Dimension getSize();
		void setInAttachPermission(BoxAttachPermission inAttachPermission);
		BoxAttachPermission getInAttachPermission();
		void setOutAttachPermission(BoxAttachPermission outAttachPermission);
		BoxAttachPermission getOutAttachPermission();
	}
}
