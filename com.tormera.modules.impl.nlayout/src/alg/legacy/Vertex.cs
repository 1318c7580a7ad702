/*
 * Models a diagram box as a Rectangle that is also a layout node and a processible item. It holds
 * flags for selection, reshape, resize request and processed state, plus the containment link that
 * Layouter follows to find outermost containers. A new vertex has zero size and position, and all
 * flags are false.
 */
using System;
using com.ms.vjsharp.cor;
using com.tormera.modules.impl.nlayout.alg.legacy.geometry;
using com.tormera.modules.impl.nlayout.alg.legacy.service.layout;
namespace com.tormera.modules.impl.nlayout.alg.legacy
{
	/// <summary>
	/// A box on the diagram with selection, reshape, containment and processed flags.
	/// </summary>
	public partial class Vertex:Rectangle, LayoutNode,Processible
	{
		public Vertex() : base(0, 0, 0, 0, null)
		{
			myLongSideOnly = false;
			isSelected_Renamed = false;
			isReshaped_Renamed = false;
			// Null means top-level; Layouter.getOutermostVertex relies on this to tell nested
			// vertices apart.
			myContainingVertex = null;
			isDummy = false;
			myDebugName = "";
			shouldberesized = false;
			// setObject is given the vertex itself; the separate user object stays null until
			// setUserObject is called.
			setObject(this);
		}
		/// <summary>
		/// Hides the base field; setUserObject and getUserObject use only this one.
		/// </summary>
		private new System.Object userObject;
		
		[JavaFlags(17)]
		public void  setSelected(bool f)
		{
			isSelected_Renamed = f;
		}
		[JavaFlags(17)]
		public bool isSelected()
		{
			return isSelected_Renamed;
		}
		[JavaFlags(17)]
		public void  setReshaped(bool f)
		{
			isReshaped_Renamed = f;
		}
		[JavaFlags(17)]
		public bool isReshaped()
		{
			return isReshaped_Renamed;
		}
		[JavaFlags(17)]
		public void  setContainingNode(LayoutNode node)
		{
			// The cast throws if the node is a LayoutNode that is not a Vertex.
			myContainingVertex = (Vertex) node;
		}
		[JavaFlags(17)]
		public LayoutNode getContainingNode()
		{
			return myContainingVertex;
		}
		public virtual void  setUserObject(System.Object obj)
		{
			this.userObject = obj;
		}
		public virtual System.Object getUserObject()
		{
			return this.userObject;
		}
		[JavaFlags(17)]
		sealed override public bool Equals(System.Object obj)
		{
			return obj == this;
		}
		bool processed = false;
		
		[JavaFlags(17)]
		public void  process()
		{
			processed = true;
		}
		[JavaFlags(17)]
		public void  unprocess()
		{
			processed = false;
		}
		[JavaFlags(17)]
		public bool isProcessed()
		{
			return processed;
		}
		public override System.String ToString()
		{
			System.String result = "";
			return result;
		}
		bool shouldberesized;
		
		public virtual bool isShouldBeResized()
		{
			return shouldberesized;
		}
		
		public virtual void  setShouldBeResized(bool shouldberesized)
		{
			this.shouldberesized = shouldberesized;
		}
		#region nonpublic
		/// <summary>
		/// Set by Layouter.adjustSyncBars on every sync-bar vertex.
		/// </summary>
		internal bool myLongSideOnly;
		internal bool isSelected_Renamed;
		internal bool isReshaped_Renamed;
		internal Vertex myContainingVertex;
		#endregion
	}
}
