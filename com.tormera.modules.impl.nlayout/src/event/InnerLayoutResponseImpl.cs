namespace com.tormera.modules.impl.nlayout.@event
{
	
	using InfoStore = com.tormera.modules.nlayout.graph.info.InfoStore;
	using Rectangle = java.awt.Rectangle;
	
	/// <summary>
	/// Holds the outcome of one inner layout pass: the info store of changed elements and the
	/// occupied area. Both fields start null and stay null until their setters are called.
	/// </summary>
	public class InnerLayoutResponseImpl : com.tormera.modules.nlayout.@event.InnerLayoutResponse
	{
		private InfoStore graphElementsInfo;
		
		private Rectangle occupiedAreaSize;
		/// <summary> Returns info store containing info about
		/// graph elements modified during layout performed. All elements
		/// that changed their position, size or other data is reported.
		/// No info is reported about elements being part of hierarchy which were
		/// not moved or resized even if they were moved to another hierarchy.
		/// All id-s of elements changed hierarchy are reported.
		/// 
		/// This info store can be empty if no layout has been performed (because of
		/// the processing conditions or user interaction) or if the layout
		/// performed did not change any graph transformation compared to
		/// the one before.
		/// 
		/// </summary>
		/// <returns> info store containing info about graph elements changed during
		/// layout performed.
		/// 
		/// </returns>
		public virtual InfoStore getInfoStore()
		{
			// Returns the stored reference itself, so changes made by a caller show up in this
			// response.
			return this.graphElementsInfo;
		}
		/// <summary> Sets info store containing info about
		/// graph elements modified during layout performed. All elements
		/// that changed their position, size or other data must be reported.
		/// No info should be reported about elements being part of hierarchy which
		/// were not moved or resized even if they were moved to another hierarchy.
		/// All id-s of elements changed hierarchy should be reported.
		/// 
		/// This info store can be empty if no layout has been performed (because of
		/// the processing conditions or user interaction) or if the layout
		/// performed did not change any graph transformation compared to
		/// the one before.
		/// 
		/// </summary>
		/// <param name="updatedElements">
		/// info store containing info about graph elements changed during
		/// layout performed.
		/// 
		/// </param>
		public virtual void  setInfoStore(InfoStore updatedElements)
		{
			// Stores the reference as given; null is accepted and later comes back from
			// getInfoStore.
			this.graphElementsInfo = updatedElements;
		}
		/// <summary> Reports about area occupied by the graph layout. Note: the answer of
		/// this method is meaningful and useful only when InnerLayoutRequest about
		/// full layout has been performed during historical {@link
		/// com.tormera.modules.nlayout.graph.GraphManager}
		/// InnerLayoutRequest.doLayout(InnerLayoutRequest cData) method call.
		/// 
		/// </summary>
		/// <returns> size of the occupied area.
		/// 
		/// </returns>
		public virtual Rectangle getOccupiedAreaSize()
		{
			// Null until setOccupiedAreaSize is called. The rectangle is shared, not copied, so a
			// caller that edits it changes this response too.
			return this.occupiedAreaSize;
		}
		/// <summary> Setter for occupied area size.
		/// 
		/// </summary>
		/// <param name="areaSize">
		/// size of the occupied area.
		/// 
		/// </param>
		public virtual void  setOccupiedAreaSize(Rectangle areaSize)
		{
			this.occupiedAreaSize = areaSize;
		}
	}
}
