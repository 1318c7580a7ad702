namespace com.tormera.modules.impl.nlayout.@event
{
	/// <summary>
	/// Shared base for grouping and ungrouping replies. The ids are null and the result false until
	/// they are set.
	/// </summary>
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/tormera/modules/nlayout/event/GroupingResponse;")]
	public abstract class GroupingResponseImpl:com.tormera.modules.nlayout.@event.GroupingResponse
	{
		private com.tormera.modules.nlayout.identification.GraphElementId[] myGroupIds;
		private bool myResult;

		//from GroupingResponse
		/// <summary>AP set up GroupIds
		/// setter / getter to GroupIds</summary>
		public virtual void setGroupIds(com.tormera.modules.nlayout.identification.GraphElementId[] ids)
		{
			// The array is stored as given, not copied.
			myGroupIds = ids;
		}

		/// <summary>obvious
		/// </summary>
		public virtual com.tormera.modules.nlayout.identification.GraphElementId[] getGroupIds()
		{
			return myGroupIds;
		}

		/// <summary>AP set up result
		/// get / set result</summary>
		public virtual void setResult(bool result)
		{
			myResult = result;
		}

		/// <summary>obvious
		/// </summary>
		public virtual bool getResult()
		{
			return myResult;
		}
	}
}
