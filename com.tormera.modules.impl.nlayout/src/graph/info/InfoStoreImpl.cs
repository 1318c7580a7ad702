/*
 * Keeps vertex infos and edge infos in two hash maps keyed by element id, and creates each map
 * only when its first info arrives. An info whose id equals an existing key replaces the earlier
 * one. The iterators return null while a map has never been created, but the thereIsNo checks
 * treat a missing map and an empty one alike, so callers test those first, as getNativeVertices
 * does.
 */
using System;

namespace com.tormera.modules.impl.nlayout.graph.info
{
	public class InfoStoreImpl : System.Object, com.tormera.modules.nlayout.graph.info.InfoStore
	{
		private java.util.HashMap _vertexInfos;
		private java.util.HashMap _edgeInfos;
		public InfoStoreImpl()
		{
			
		}
		
		public virtual void  addVertexInfo(com.tormera.modules.nlayout.graph.info.VertexInfo vertexInfo)
		{
			// A null info is ignored; an info whose id is null creates the map but is not stored.
			if (vertexInfo == null)
			{
				return ;
			}
			if (_vertexInfos == null)
			{
				_vertexInfos = new java.util.HashMap();
			}
			System.Object id = vertexInfo.getId();
			if (id != null)
			{
				_vertexInfos.put(id, vertexInfo);
			}
			return ;
		}
		
		public virtual void  addEdgeInfo(com.tormera.modules.nlayout.graph.info.EdgeInfo edgeInfo)
		{
			if (edgeInfo == null)
			{
				return ;
			}
			if (_edgeInfos == null)
			{
				_edgeInfos = new java.util.HashMap();
			}
			System.Object id = edgeInfo.getId();
			if (id != null)
			{
				_edgeInfos.put(id, edgeInfo);
			}
			return ;
		}
		
		public virtual java.util.Iterator getVerticesInfos()
		{
			java.util.Iterator result;
			if (_vertexInfos != null)
				result = _vertexInfos.values().iterator();
			else
				result = null;
			return result;
		}
		
		public virtual java.util.Iterator getEdgesInfos()
		{
			java.util.Iterator result;
			if (_edgeInfos != null)
				result = _edgeInfos.values().iterator();
			else
				result = null;
			return result;
		}
		
		public virtual bool thereIsNoEdgeInfo()
		{
			return (_edgeInfos == null?true:(_edgeInfos.size() == 0));
		}
		
		public virtual bool thereIsNoVertexInfo()
		{
			return (_vertexInfos == null?true:(_vertexInfos.size() == 0));
		}
		
		public virtual bool containsInfoForVertex(com.tormera.modules.nlayout.identification.GraphElementId vertexId)
		{
			return (_vertexInfos != null && _vertexInfos.containsKey(vertexId));
		}
		
		public virtual bool containsInfoForEdge(com.tormera.modules.nlayout.identification.GraphElementId edgeId)
		{
			return (_edgeInfos != null && _edgeInfos.containsKey(edgeId));
		}
		
		/// <summary>
		/// Looks up the graph's vertex for each stored vertex info id and skips ids for which the
		/// graph returns no vertex. For example, three infos where one id is unknown to the graph
		/// give a two-element list. With no infos at all the result is null, not an empty list. The
		/// order follows the hash map's iteration.
		/// </summary>
		public virtual java.util.ArrayList getNativeVertices(com.tormera.modules.nlayout.graph.Graph graph)
		{
			java.util.ArrayList result;
			if (thereIsNoVertexInfo())
			{
				result = null;
			}
			else
			{
				java.util.ArrayList packedVertices = new java.util.ArrayList();
				java.util.Iterator eVertices = getVerticesInfos();
				while (eVertices.hasNext())
				{
					com.tormera.modules.nlayout.graph.info.VertexInfo vertexInfo = (com.tormera.modules.nlayout.graph.info.VertexInfo) eVertices.next();
					com.tormera.modules.nlayout.graph.Vertex vertex = graph.getVertex(vertexInfo.getId());
					if (vertex != null)
					{
						packedVertices.add(vertex);
					}
				}
				result = packedVertices;
			}
			return result;
		}
		
		public override System.String ToString()
		{
			return ("");
		}
	}
}
