/*
 * An edge label with a position and size, a Rotation, an optional calculated rotation that
 * calculateRotation takes from the two end points of a guide segment, and an affixment made of a
 * group, an edge-relative flag and an ordering number within the group. getInfo and scanInfo
 * exchange this state as a LabelInfo, which has no id of its own.
 */
using System;

namespace com.tormera.modules.nlayout.graph.edge
{
	public interface Label
	{
		void setSize(java.awt.Dimension size);
		void setSize(int width, int height);
		int getWidth();
		int getHeight();
		void setPosition(java.awt.Point position);
		void setPosition(int x, int y);
		int getX();
		int getY();
		java.awt.Rectangle getBounds();
		java.awt.Rectangle getNativeBounds();
		com.tormera.modules.nlayout.graph.info.LabelInfo getInfo();
		void scanInfo(com.tormera.modules.nlayout.graph.info.LabelInfo info);
		/// <summary>
		/// The group argument is an sbyte, the type of the Label_Fields codes below, which
		/// AffixmentGroup reuses as FIRST and SECOND.
		/// </summary>
		void setAffixment(sbyte affixmentGroup, bool edgeRelativePositioning, int orderingNo);
		bool isOriented();
		void setOriented(bool orientation);
		com.tormera.modules.nlayout.geometry.Rotation getRotation();
		void setRotation(com.tormera.modules.nlayout.geometry.Rotation rotation);
		void setCalculateRotation(bool calculateRotation);
		bool getCalculateRotation();
		void calculateRotation(java.awt.Point startPointOfGuideSegment, java.awt.Point endPointOfGuideSegment);
		java.awt.Point rotatePoint(java.awt.Point point);
		sbyte getAffixmentGroup();
		bool getEdgeRelativePositioning();
		int getOrderingNoInGroup();
		void applyParallelTranslation(java.awt.Point moveVector);
		com.tormera.modules.nlayout.graph.edge.Label getCopy();
		void paint(java.awt.Graphics g);
	}
}

namespace com.tormera.modules.nlayout.graph.edge
{
	/// <summary> Affixment groups of a label: at the edge's start, at its end, or at neither. </summary>
	public abstract class Label_Fields
	{
		public const sbyte ealgFrom = 2;
		public const sbyte ealgTo = 3;
		/// <summary>
		/// ealgNone is the one group with no counterpart in AffixmentGroup.
		/// </summary>
		public const sbyte ealgNone = 4;
	}
}
