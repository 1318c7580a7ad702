/*
 * Base record that VertexInfoImpl and EdgeInfoImpl extend: an element id, an optional parent id
 * and two flags. All four are public fields, which subclass constructors write directly.
 */
using System;
using com.tormera.modules.nlayout.identification;

namespace com.tormera.modules.impl.nlayout.graph.info
{
	public class GraphElementInfoImpl : System.Object, com.tormera.modules.nlayout.graph.info.GraphElementInfo
	{
		public GraphElementId myId;
		public GraphElementId myParentId;
		public bool myIsSynchronized;
		public bool myIsControlledByLayout;
		/// <summary>
		/// A new element is unsynchronized and controlled by layout; the parent id stays null until
		/// setParentId is called.
		/// </summary>
		public GraphElementInfoImpl(GraphElementId id)
		{
			myIsSynchronized = false;
			myIsControlledByLayout = true;
			myId = id;
		}
		
		public virtual GraphElementId getId()
		{
			return myId;
		}
		
		public virtual void  setId(GraphElementId id)
		{
			myId = id;
		}
		
		public virtual GraphElementId getParentId()
		{
			return myParentId;
		}
		
		public virtual void  setParentId(GraphElementId id)
		{
			myParentId = id;
		}
		
		public virtual bool isSynchronized()
		{
			return myIsSynchronized;
		}
		
		public virtual void  setSynchronized(bool isSynchronized)
		{
			myIsSynchronized = isSynchronized;
		}
		
		public virtual bool isControlledByLayout()
		{
			return myIsControlledByLayout;
		}
		
		public virtual void  setControlledByLayout(bool controlledByLayout)
		{
			myIsControlledByLayout = controlledByLayout;
		}
	}
}
