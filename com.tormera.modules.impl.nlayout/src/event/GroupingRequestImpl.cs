namespace com.tormera.modules.impl.nlayout.@event
{
	/// <summary>
	/// Request to group or ungroup a set of graph elements.
	/// </summary>
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/tormera/modules/nlayout/event/GroupingRequest;")]
	public class GroupingRequestImpl:com.tormera.modules.nlayout.@event.GroupingRequest
	{
		private com.tormera.modules.nlayout.identification.GraphElementId[] myGroupIds;

		/// <summary>holds state of grouping to check if falg was assigned. </summary>
		private bool myState = true;

		/*AP Constructor
		* @param ids holder of group
		* @param state grouping state*/
		public GroupingRequestImpl(com.tormera.modules.nlayout.identification.GraphElementId[] ids, bool state)
		{
			// Keeps the caller's array itself, so later changes to it show through getGroupIds.
			myGroupIds = ids;
			// The state is stored but has no getter here.
			myState = state;
		}

		/*AP obvious
		* @return Array of Ids.*/
		public virtual com.tormera.modules.nlayout.identification.GraphElementId[] getGroupIds()
		{
			return myGroupIds;
		}
	}
}
