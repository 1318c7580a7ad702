using System;
namespace com.tormera.modules.impl.nlayout.@event
{
	
	using InfoStore = com.tormera.modules.nlayout.graph.info.InfoStore;
	using PrintOptions = com.tormera.modules.nlayout.@event.PrintOptions;
	
	/// <summary>
	/// Carries the caller's settings for one layout run. Every field may be null or zero until it
	/// is set.
	/// </summary>
	public class LayoutRequestImpl : com.tormera.modules.nlayout.@event.LayoutRequest
	{
		private java.util.List elementsToSave;
		private System.String algorithmName;
		private PrintOptions printOptions;
		/// <summary>
		/// Stored without range checks; the intended range of 0..100 is only documented.
		/// </summary>
		private double visibleAreaProportion;
		private InfoStore createdElements;
		
		public LayoutRequestImpl()
		{
		}
		
		public LayoutRequestImpl(System.String algorithmName)
		{
			
			// The other fields keep their defaults: null references and a proportion of 0.
			this.algorithmName = algorithmName;
		}
		
		/// <summary> Returns print options containing information about page and field geometry.
		/// Geometry units are pixels. If print options are not specified, then no layout analysis
		/// will be performed. GraphManager will simply ignore this option.
		/// A field is a geometry on a paper, which should not contain elements except exceptional cases.
		/// These cases are quite rare and are characterized by presence of really long-length
		/// elements. To avoid such elements tuning by user, scaling based on width-height reation
		/// is performed.
		/// Layout itself is performed on the graph, not using print options or occupied area size.
		/// They are informative data.
		/// 
		/// </summary>
		/// <returns> print options containing information about page and field geometry.
		/// 
		/// </returns>
		public virtual PrintOptions getPrintOptions()
		{
			return printOptions;
		}
		
		/// <summary> Sets print options containing information about page and field geometry.
		/// 
		/// </summary>
		/// <param name="printOptions">
		/// print options.
		/// 
		/// </param>
		public virtual void  setPrintOptions(PrintOptions printOptions)
		{
			this.printOptions = printOptions;
		}
		
		/// <summary> Returns name of algorithm to be used.
		/// 
		/// </summary>
		/// <returns> name of algorithm.
		/// 
		/// </returns>
		public virtual System.String getAlgorithmName()
		{
			return algorithmName;
		}
		
		/// <summary> Sets name of algorithm to be used.
		/// 
		/// </summary>
		/// <param name="algorithmName">
		/// name of algorithm.
		/// 
		/// </param>
		public virtual void  setAlgorithmName(System.String algorithmName)
		{
			this.algorithmName = algorithmName;
		}
		
		/// <summary> Returns visible area proportion in percents (0..100).
		/// Elements hidden by user are not considered.
		/// Semi-hidden (visible but not fully occupying visible area)
		/// elements are considered.
		/// 
		/// </summary>
		/// <returns> visible area proportioin. in percents.
		/// 
		/// </returns>
		public virtual double getVisibleAreaProportion()
		{
			return visibleAreaProportion;
		}
		
		/// <summary> Sets visible area proportion in percents (0..100).
		/// 
		/// </summary>
		/// <param name="visibileAreaProportion">
		/// visible area proportion in percents.
		/// 
		/// </param>
		public virtual void  setVisibleAreaProportion(double visibileAreaProportion)
		{
			this.visibleAreaProportion = visibileAreaProportion;
		}
		
		/// <summary> Returns list of elements to save.
		/// If any hierarchy element is in this list, then all subtree starting from
		/// this element is considered to be saved, since positions and sizes
		/// of the subtree elements are changed together with the topmost hierarchy
		/// element.
		/// 
		/// </summary>
		/// <returns> list of elements to save.
		/// 
		/// </returns>
		public virtual java.util.List getElementsToSave()
		{
			// Returns the caller's list itself, with no copy and no null replacement.
			return elementsToSave;
		}
		
		/// <summary> Setter for list of elements to save.
		/// If any hierarchy element is in this list, then all subtree starting from
		/// this element is considered to be saved, since positions and sizes
		/// of the subtree elements are changed together with the topmost hierarchy
		/// element.
		/// 
		/// </summary>
		/// <param name="elementsToSafe">
		/// list of elements to save.
		/// 
		/// </param>
		public virtual void  setElementsToSave(java.util.List elementsToSafe)
		{
			// Stored as given; nothing here expands hierarchy subtrees. That expansion is up to
			// the consumer of the list.
			this.elementsToSave = elementsToSafe;
		}
		
		/// <summary> Returns created info store containing info about
		/// elements created on graph since last InnerLayoutRequest call. Information is
		/// sent to GraphManager with each InnerLayoutRequest instance. If this info was
		/// not changed since the last call by user, then response to this
		/// method should be "syncronized" info. If it is unsyncronized then
		/// graph manager will grap info from this store and will update the graph
		/// in accordance with it.
		/// Synchronized and unsynchronized elements are described
		/// in {@link
		/// com.tormera.modules.nlayout.graph.info.GraphElementInfo#isSynchronized()
		/// GraphElementInfo.isSynchronized()} method.
		/// If no element was created since the last InnerLayout call, this info
		/// should contain synchronized info.
		/// 
		/// </summary>
		/// <returns> info store containing info about new graph elements;
		/// synchronized info if processing should be forbidden;
		/// unsynchronized info if processing should be performed.
		/// 
		/// </returns>
		public virtual InfoStore getCreatedElements()
		{
			return createdElements;
		}
		
		/// <summary> Sets info store containing info about elements created on graph.
		/// 
		/// </summary>
		/// <param name="createdElements">
		/// info store containing info about new graph elements.
		/// 
		/// </param>
		public virtual void  setCreatedElements(InfoStore createdElements)
		{
			this.createdElements = createdElements;
		}
		
		/// <summary> Checks if there are no created elements.
		/// 
		/// </summary>
		/// <returns> true if there are no created elements, otherwise - false.
		/// 
		/// </returns>
		public virtual bool thereAreNoCreatedElements()
		{
			// A null store counts as having no created elements, so callers need not check for
			// null first. The result is true only when the store has neither edge nor vertex
			// infos.
			return createdElements == null || (createdElements.thereIsNoEdgeInfo() && createdElements.thereIsNoVertexInfo());
		}
		
		override public System.String ToString()
		{
			return "";
		}
	}
}
