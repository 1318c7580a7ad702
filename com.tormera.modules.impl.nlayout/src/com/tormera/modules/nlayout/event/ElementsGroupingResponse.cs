/*
 * A GroupingResponse for grouping elements; it adds no members.
 */
namespace com.tormera.modules.nlayout.@event
{
	public interface ElementsGroupingResponse : com.tormera.modules.nlayout.@event.GroupingResponse
	{
	}
}
