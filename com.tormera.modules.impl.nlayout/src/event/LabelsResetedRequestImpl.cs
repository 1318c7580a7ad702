using System;
namespace com.tormera.modules.impl.nlayout.@event
{
	
	using LabelInfo = com.tormera.modules.nlayout.graph.info.LabelInfo;
	using GraphElementId = com.tormera.modules.nlayout.identification.GraphElementId;
	using ArrayList = java.util.ArrayList;
	
	/// <summary>
	/// Names one edge and the label infos to reset on it. The list stays null until a label is
	/// added or one is passed in.
	/// </summary>
	public class LabelsResetedRequestImpl : com.tormera.modules.nlayout.@event.LabelsResetedRequest
	{
		private ArrayList labelsInfos;
		
		private GraphElementId edgeId;
		
		/// <summary>
		/// Leaves the list null so that no list is allocated for an edge that gets no labels.
		/// </summary>
		public LabelsResetedRequestImpl(GraphElementId edgeId):this(edgeId, null)
		{
		}
		
		public LabelsResetedRequestImpl(GraphElementId edgeId, ArrayList labelsInfos)
		{
			
			this.edgeId = edgeId;
			// Keeps the caller's list itself, so later addLabelInfo calls also add to that list.
			this.labelsInfos = labelsInfos;
		}
		
		/// <summary> Adds labels info to the edge.
		/// One can add several labels info to the  edge. All passed labels
		/// are reset. If an edge contains all just created labels then there
		/// is no difference between an edge
		/// layout with or without calling of this method.
		/// 
		/// </summary>
		/// <param name="labelInfo">info about one reset label.
		/// </param>
		public virtual void  addLabelInfo(LabelInfo labelInfo)
		{
			// The list is created on the first add, so the getters return null until then.
			if (this.labelsInfos == null)
			{
				this.labelsInfos = new ArrayList();
			}
			
			// Duplicates are not filtered; adding the same info twice stores it twice.
			this.labelsInfos.add(labelInfo);
		}
		
		/// <summary> Returns reset labels infos.
		/// 
		/// </summary>
		/// <returns> All reset labels infos.
		/// 
		/// </returns>
		public virtual ArrayList getLabelsInfos()
		{
			return this.labelsInfos;
		}
		
		/// <summary> Returns array of reset labels infos.
		/// 
		/// </summary>
		/// <returns> All reset labels infos represented by array.
		/// 
		/// </returns>
		public virtual ArrayList getLabelsInfosArray()
		{
			// Despite the name, returns the same list reference as getLabelsInfos, not an array.
			return this.labelsInfos;
		}
		
		/// <summary> Returns edge to be processed as id.
		/// 
		/// Equivalent to
		/// {@link  com.tormera.modules.nlayout.graph.GraphManager#getEdge(
		/// com.tormera.modules.nlayout.identification.GraphElementId)}
		/// 
		/// </summary>
		/// <returns> id of the edge to be processed as id.
		/// 
		/// </returns>
		public virtual GraphElementId getEdgeId()
		{
			return edgeId;
		}
		
		override public System.String ToString()
		{
			return "";
		}
	}
}
