namespace com.tormera.modules.impl.nlayout.@event
{
	/// <summary>
	/// Request to lay out child elements inside a parent element with a named algorithm.
	/// </summary>
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/tormera/modules/nlayout/event/InnerLayoutRequest;")]
	public class InnerLayoutRequestImpl:com.tormera.modules.nlayout.@event.InnerLayoutRequest
	{
		/// <summary>holds identifier of parent</summary>
		private com.tormera.modules.nlayout.identification.GraphElementId myParentId = null;
		/// <summary>holds algorithm name</summary>
		private System.String myAlgorithmName = null;

		/// <summary>AP Constructor</summary>
		public InnerLayoutRequestImpl()
		{
		}

		/// <summary>AP Constructor from parentId, name of algorithm</summary>
		public InnerLayoutRequestImpl(com.tormera.modules.nlayout.identification.GraphElementId parentId, System.String algorithmName)
		{
			myParentId = parentId;
			// Neither argument is checked, so null passes through.
			myAlgorithmName = algorithmName;
		}

		/// <summary>AP getter of parentId</summary>
		public virtual com.tormera.modules.nlayout.identification.GraphElementId getParent()
		{
			return myParentId;
		}

		/// <summary>AP setter of parentId</summary>
		public virtual void setParent(com.tormera.modules.nlayout.identification.GraphElementId parentId)
		{
			myParentId = parentId;
		}

		/// <summary>AP getter of algorithm name</summary>
		public virtual System.String getAlgorithmName()
		{
			return myAlgorithmName;
		}

		/// <summary>AP setter of name of algorithm</summary>
		public virtual void setAlgorithmName(System.String algorithmName)
		{
			myAlgorithmName = algorithmName;
		}

		/// <summary>AP toString</summary>
		public override System.String ToString()
		{
			return "";
		}
	}
}
