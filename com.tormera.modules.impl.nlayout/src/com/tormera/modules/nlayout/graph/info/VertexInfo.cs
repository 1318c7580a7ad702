/*
 * A vertex's position, size and child number as plain ints, with the shared GraphElementInfo
 * fields and positionIsInvalid and sizeIsInvalid tests.
 */
using System;

namespace com.tormera.modules.nlayout.graph.info
{
	public interface VertexInfo : com.tormera.modules.nlayout.graph.info.GraphElementInfo
	{
		int getX();
		void setX(int x);
		int getY();
		void setY(int y);
		bool positionIsInvalid();
		void setPosition(int x, int y);
		int getHeight();
		void setHeight(int height);
		bool sizeIsInvalid();
		int getWidth();
		void setWidth(int width);
		void setSize(int width, int height);
		int getChildNo();
		void setChildNo(int childNo);
	}
}
