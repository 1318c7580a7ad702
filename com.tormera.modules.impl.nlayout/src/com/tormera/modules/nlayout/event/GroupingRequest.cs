/*
 * Carries an array of GraphElementId values that identify a group.
 */
namespace com.tormera.modules.nlayout.@event
{
	public interface GroupingRequest
	{
		com.tormera.modules.nlayout.identification.GraphElementId[] getGroupIds();
	}
}
