/*
 * A GroupingResponse for ungrouping elements; it adds no members.
 */
namespace com.tormera.modules.nlayout.@event
{
	public interface ElementsUngroupingResponse : com.tormera.modules.nlayout.@event.GroupingResponse
	{
	}
}
