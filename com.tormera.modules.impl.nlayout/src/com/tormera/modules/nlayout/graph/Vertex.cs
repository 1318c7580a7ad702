/*
 * A GraphElement with an integer position and size, settable whole or per field, a child number,
 * and a VertexInfo exchanged through getInfo and scanInfo. getPositionTo and getSizeTo take a
 * caller-supplied Point or Dimension as well as returning one.
 */
using GraphElement=com.tormera.modules.nlayout.graph.GraphElement;
using Vertex=com.tormera.modules.nlayout.graph.Vertex;
using VertexInfo=com.tormera.modules.nlayout.graph.info.VertexInfo;
using java.awt;

namespace com.tormera.modules.nlayout.graph
{
	public interface Vertex : com.tormera.modules.nlayout.graph.GraphElement
	{
		void setPosition(Point position);
		void setPosition(int x, int y);
		Point getPositionTo(Point positionStorage);
		int getX();
		void setX(int x);
		int getY();
		void setY(int y);
		void setSize(Dimension size);
		void setSize(int width, int height);
		Dimension getSizeTo(Dimension sizeStorage);
		int getWidth();
		void setWidth(int width);
		int getHeight();
		void setHeight(int height);
		VertexInfo getInfo();
		int getChildNo();
		void setChildNo(int childNo);
		void scanInfo(VertexInfo info);
	}
}
