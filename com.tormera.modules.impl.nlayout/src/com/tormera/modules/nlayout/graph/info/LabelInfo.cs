/*
 * The state of a label as plain data: position, size, orientation, a rotation set from a Rotation
 * but read back only through getCos and getSin, the calculate-rotation flag, and the same
 * three-part affixment that Label takes. Unlike VertexInfo and EdgeInfo it carries no id.
 */
using System;
using com.tormera.modules.nlayout.geometry;

namespace com.tormera.modules.nlayout.graph.info
{
	public interface LabelInfo
	{
		void setPosition(java.awt.Point position);
		void setPosition(int x, int y);
		int getX();
		int getY();
		void setSize(java.awt.Dimension size);
		void setSize(int width, int height);
		int getWidth();
		int getHeight();
		bool isOriented();
		void setOriented(bool orientation);
		double getCos();
		double getSin();
		void setRotation(Rotation rotation);
		void setCalculateRotation(bool calculateRotation);
		bool getCalculateRotation();
		sbyte getAffixmentGroup();
		bool getEdgeRelativePositioning();
		int getOrderingNoInGroup();
		void setAffixment(sbyte affixmentGroup, bool edgeRelativePositioning, int orderingNo);
	}
}
