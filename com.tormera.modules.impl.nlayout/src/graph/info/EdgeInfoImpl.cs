/*
 * Holds the layout description of one edge: the ids of the elements it starts and ends at, its
 * bend list (the body), optional labels, attachment permissions at each end, a hierarchy flag and
 * a representation code. Identity, parent and the synchronized and layout-control flags come from
 * GraphElementInfoImpl, and the full constructor sets that class's public myIsSynchronized field
 * directly. Every member is a plain getter or setter except the label list, which is created on
 * the first addLabelInfo.
 */
using System;
using java.util;
using com.tormera.modules.nlayout.identification;
using com.tormera.modules.nlayout.graph.edge;

namespace com.tormera.modules.impl.nlayout.graph.info
{
	public class EdgeInfoImpl : GraphElementInfoImpl, com.tormera.modules.nlayout.graph.info.EdgeInfo
	{
		private GraphElementId _startId;
		private GraphElementId _endId;
		/// <summary>
		/// Bend list passed in or set through setBody; only the reference is stored, so later
		/// changes the caller makes to that list show through getBody.
		/// </summary>
		private ArrayList _bendInfos;
		private ArrayList m_labelInfos;
		private bool _isHierarchical;
		/// <summary>
		/// The tail permission backs the start accessors and the head permission backs the end
		/// accessors.
		/// </summary>
		private BoxAttachPermission _tailAttachPerm;
		private BoxAttachPermission _headAttachPerm;
		private sbyte _edgeRepresentation;
		/// <summary>
		/// Endpoints and body stay null until set, and the edge starts unsynchronized.
		/// </summary>
		public EdgeInfoImpl(GraphElementId edgeId):this(edgeId, null, null, null, false)
		{
		}
		
		public EdgeInfoImpl(GraphElementId edgeId, GraphElementId startElementId, GraphElementId endElementId, ArrayList body):this(edgeId, startElementId, endElementId, body, false)
		{
		}
		
		public EdgeInfoImpl(GraphElementId edgeId, GraphElementId startElementId, GraphElementId endElementId, ArrayList body, bool isSynchronized) : base(edgeId)
		{
			_isHierarchical = false;
			_tailAttachPerm = null;
			_headAttachPerm = null;
			// Every constructor ends here, so each new edge starts with representation 1, no
			// hierarchy and no attach permissions.
			_edgeRepresentation = 1;
			myIsSynchronized = isSynchronized;
			_startId = startElementId;
			_endId = endElementId;
			_bendInfos = body;
		}
		
		public virtual GraphElementId getStartElementId()
		{
			return _startId;
		}
		
		public virtual void  setStartElementId(GraphElementId startElementId)
		{
			_startId = startElementId;
		}
		
		public virtual GraphElementId getEndElementId()
		{
			return _endId;
		}
		
		public virtual void  setEndElementId(GraphElementId endElementId)
		{
			_endId = endElementId;
		}
		
		public virtual ArrayList getBody()
		{
			return _bendInfos;
		}
		
		public virtual void  setBody(ArrayList body)
		{
			_bendInfos = body;
		}
		
		public virtual BoxAttachPermission getStartAttachPermission()
		{
			return _tailAttachPerm;
		}
		
		public virtual BoxAttachPermission getEndAttachPermission()
		{
			return _headAttachPerm;
		}
		
		public virtual void  setStartAttachPermission(BoxAttachPermission permission)
		{
			_tailAttachPerm = permission;
		}
		
		public virtual void  setEndAttachPermission(BoxAttachPermission permission)
		{
			_headAttachPerm = permission;
		}
		
		public virtual void  addLabelInfo(com.tormera.modules.nlayout.graph.info.LabelInfo labelInfo)
		{
			if (m_labelInfos == null)
			{
				m_labelInfos = new ArrayList();
			}
			m_labelInfos.add(labelInfo);
		}
		
		/// <summary>
		/// Returns null until addLabelInfo or setLabelsInfos has supplied a list, and the iterator
		/// accessor below does the same, so callers must check for null.
		/// </summary>
		public virtual ArrayList getLabelsInfos()
		{
			return m_labelInfos;
		}
		
		public virtual void  setLabelsInfos(ArrayList labelInfos)
		{
			m_labelInfos = labelInfos;
		}
		
		public virtual java.util.Iterator getLabelsInfosIterator()
		{
			return (m_labelInfos != null?m_labelInfos.iterator():null);
		}
		
		public virtual void setHierarchical(bool b)
		{
			_isHierarchical = b;
		}
		
		public virtual bool getHierarchical()
		{
			return _isHierarchical;
		}
		
		public virtual void setEdgeRepresentation(sbyte edgeRepresentation)
		{
			_edgeRepresentation = edgeRepresentation;
		}
		
		public virtual sbyte getEdgeRepresentation()
		{
			return _edgeRepresentation;
		}

		public override System.String ToString()
		{
			return ("EdgeInfoImpl");
		}
	}
}
