/*
 * Holds the element ids of a group and a bool result of a grouping operation, each with a setter.
 */
namespace com.tormera.modules.nlayout.@event
{
	public interface GroupingResponse
	{
		void setGroupIds(com.tormera.modules.nlayout.identification.GraphElementId[] ids);
		com.tormera.modules.nlayout.identification.GraphElementId[] getGroupIds();
		void setResult(bool result);
		bool getResult();
	}
}
