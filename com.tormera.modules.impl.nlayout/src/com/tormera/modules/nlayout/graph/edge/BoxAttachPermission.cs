/*
 * Describes, per box side numbered by an sbyte, where an edge may attach: setSideAvailability,
 * whole-side and whole-box tests, a side deprecation test, and attach intervals added as
 * LineSegment values. The two get*Segments methods take a Rectangle together with a side number.
 */
using System;
using ArrayList = java.util.ArrayList;
using LineSegment = com.tormera.modules.nlayout.geometry.LineSegment;
using BoxAttachPermission = com.tormera.modules.nlayout.graph.edge.BoxAttachPermission;
using Rectangle = java.awt.Rectangle;

namespace com.tormera.modules.nlayout.graph.edge
{
	public interface BoxAttachPermission
	{
		BoxAttachPermission getCopy();
		bool setSideAvailability(sbyte sideNo, bool available);
		bool isSideWhollyAvailable(sbyte sideNo);
		bool isBoxWhollyAvailable();
		bool isSideWhollyDepricated(sbyte sideNo);
		bool addAttachIntervalToSide(sbyte sideNo, LineSegment newSegment);
		ArrayList getAttachIntervals(sbyte sideNo);
		ArrayList getSideLineSegments(Rectangle rect, sbyte sideNo);
		ArrayList getSidePlaneSegments(Rectangle rect, sbyte sideNo);
		ArrayList getSidesAvailableToAttach();
	}
}
