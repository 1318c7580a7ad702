/*
 * The condition that LineSegment.filterSegments applies to decide which segments stay in the list.
 */
using LineSegment = com.tormera.modules.nlayout.geometry.LineSegment;
using LineSegmentFilter = com.tormera.modules.nlayout.geometry.LineSegmentFilter;

namespace com.tormera.modules.nlayout.geometry
{
	public interface LineSegmentFilter
	{
		bool checkCondition(LineSegment segment);
	}
}
