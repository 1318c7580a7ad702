namespace com.tormera.modules.impl.nlayout.graph.structure.impl.semiedges
{
	using System;
	using GraphElementId = com.tormera.modules.nlayout.identification.GraphElementId;
	using SemiEdge = com.tormera.modules.nlayout.graph.SemiEdge;
	using GraphElement = com.tormera.modules.nlayout.graph.GraphElement;
	using KindIterator = com.tormera.modules.impl.nlayout.util.operation.KindIterator;
	using ListUtil = com.tormera.modules.nlayout.geometry.ListUtil;
	/// <summary>
	/// Stores semi edges by id, plus two indexes from an end element's id to the semi edges
	/// touching it: one for ends that are vertices, one for ends that are edges. All maps stay null
	/// until first used.
	/// </summary>
	public class SemiedgesKeeper
	{
		private java.util.HashMap semiEdges = null;
		private java.util.HashMap edgeSemiEdges = null;
		private java.util.HashMap incidentSemiEdges = null;
		
		/// <summary> Adds a semi edge to the structure.</summary>
		/// <param name="semiEdge">semi edge to be added.</param>
		/// <returns> true if the semi edge is added successfully.
		/// </returns>
		public virtual bool  addSemiEdge(SemiEdge semiEdge)
		{
			if (!privateIsValid(semiEdge))
			{
				return false;
			}
			if (semiEdges == null)
			{
				semiEdges = new java.util.HashMap();
			}
			
			// Returns false if a semi edge with the same id was already stored; it is replaced,
			// yet the new one is still indexed at its ends.
			SemiEdge old = (SemiEdge) semiEdges.put(semiEdge.getId(), semiEdge);
			bool res = (old == null);
			privateRemoveFromIncident(old);
			
			privatePutToIncident(semiEdge);
			return res;
		}
		
		/// <summary> Checks if there is any semi edge in the structure.</summary>
		/// <returns> true if there is no semi edge in the structure.
		/// </returns>
		public virtual bool  isEmpty()
		{
			return !(semiEdges != null && semiEdges.size() != 0);
		}
		
		/// <summary> Checks if the semi edge with a given id is in the structure.
		/// 
		/// </summary>
		/// <param name="edgeId">the id of an edge to be checked</param>
		/// <returns>true if there is a semi edge with such an id.</returns>
		public virtual bool  containsEdge(GraphElementId edgeId)
		{
			return !(edgeId == null || semiEdges == null || !semiEdges.containsKey(edgeId));
		}
		
		/// <summary> Returns ids of all semi edges in the structure.</summary>
		/// <returns>an iterator of ids of all semi edges in the structure.
		/// </returns>
		public virtual java.util.Iterator getSemiEdgesIds()
		{
			// Returns null rather than an empty iterator while nothing has been added, so callers
			// must check for null.
			return (semiEdges != null)?new KindIterator(semiEdges.keySet().iterator()):null;
		}
		
		/// <summary> Returns all semi edges.
		/// 
		/// </summary>
		/// <returns>an iterator of all semi edges in the structure.
		/// </returns>
		public virtual java.util.Iterator getSemiEdges()
		{
			return (semiEdges != null)?new KindIterator(semiEdges.values().iterator()):null;
		}
		
		/// <summary> Returns a semi edge with the given id.
		/// 
		/// </summary>
		/// <param name="edgeId">the id of the semi edge to return.</param>
		/// <returns> the semi edge with the given id or null.
		/// </returns>
		public virtual SemiEdge getSemiEdge(GraphElementId edgeId)
		{
			return (edgeId == null)?null:(semiEdges != null)?(SemiEdge) semiEdges.get(edgeId):null;
		}
		
		/// <summary> Returns all semi edges incident with a vertex or an edge with the given id.
		/// 
		/// </summary>
		/// <param name="id">the id of an element to which semi edges are incident.</param>
		/// <returns> an array list of semi edges incident with a vertex or an edge with the given id.
		/// </returns>
		public virtual java.util.ArrayList getIncidentSemiEdge(GraphElementId id)
		{
			if (edgeSemiEdges == null && incidentSemiEdges == null)
			{
				return null;
			}
			// The edge-end index is searched first; the vertex-end index is used only if it has no
			// list for the id. The returned list is the live one held in the index.
			java.util.ArrayList semiEdges = (edgeSemiEdges != null)?(java.util.ArrayList) edgeSemiEdges.get(id):null;
			if (semiEdges == null && incidentSemiEdges != null)
			{
				semiEdges = (java.util.ArrayList) incidentSemiEdges.get(id);
			}
			return semiEdges;
		}
		
		/// <summary> Removes a semi edge with the given id from the structure.
		/// 
		/// </summary>
		/// <param name="semiEdgeId">the id of the semi edge to be deleted.</param>
		/// <returns>   true if the semi edge has been deleted successfully.
		/// </returns>
		public virtual bool  removeSemiEdge(GraphElementId semiEdgeId)
		{
			bool res = false;
			if (semiEdgeId == null || semiEdges == null)
			{
				return res;
			}
			
			if (semiEdges.containsKey(semiEdgeId))
			{
				SemiEdge elem = (SemiEdge) semiEdges.get(semiEdgeId);
				// The ends are unindexed before the map entry is removed, while the stored semi
				// edge is still at hand.
				privateRemoveFromIncident(elem);
				res = (semiEdges.remove(semiEdgeId) != null);
			}
			return res;
		}
		
		/// <summary> Removes all semi edges from the structure.
		/// 
		/// </summary>
		/// <param name="semiEdges">an array list of semi edges to be deleted.</param>
		/// <returns>true if all given semi edges have been deleted successfully.
		/// </returns>
		public virtual bool  removeSemiEdges(java.util.ArrayList semiEdges)
		{
			bool res = false;
			if (semiEdges == null)
			{
				return res;
			}
			res = true;
			bool elemRes = true;
			for (int i = 0; i < semiEdges.size(); i++)
			{
				SemiEdge elem = (SemiEdge) semiEdges.get(i);
				// Elements without an id are not looked up and make the overall result false, but
				// the rest are still removed.
				if (privateIsValid(elem))
				{
					elemRes = removeSemiEdge(elem.getId());
				}
				else
				{
					elemRes = false;
				}
				res = res && elemRes;
			}
			
			return res;
		}
		
		/// <summary> Checks that a graph element is valid in order to work with it in this structure.
		/// 
		/// </summary>
		/// <param name="elem">the element to be checked.</param>
		/// <returns>true if the element is valid.
		/// </returns>
		private bool  privateIsValid(GraphElement elem)
		{
			return !(elem == null || elem.getId() == null);
		}
		
		/// <summary> Puts a given semi edge to the keeper structures that keep
		/// semi edges according to the incident elements amd the elements'
		/// kind.
		/// 
		/// </summary>
		/// <param name="semiEdge">the semiEdge to be put to the
		/// structures.
		/// </param>
		private void  privatePutToIncident(SemiEdge semiEdge)
		{
			// Each end is indexed separately by its kind, so a semi edge whose two ends have the
			// same kind appears twice in that index.
			if (semiEdge.startIsVertex())
			{
				this.incidentSemiEdges = privatePutToIncident(incidentSemiEdges, semiEdge.getStart(), semiEdge);
			}
			else
			{
				this.edgeSemiEdges = privatePutToIncident(edgeSemiEdges, semiEdge.getStart(), semiEdge);
			}
			if (semiEdge.endIsVertex())
			{
				this.incidentSemiEdges = privatePutToIncident(incidentSemiEdges, semiEdge.getEnd(), semiEdge);
			}
			else
			{
				this.edgeSemiEdges = privatePutToIncident(edgeSemiEdges, semiEdge.getEnd(), semiEdge);
			}
		}
		
		/// <summary> Puts the given semi eedge and its incident element to the structures
		/// that keep semi edges according to the incident elements kind.
		/// 
		/// </summary>
		/// <param name="incident">the semi edges structure to keep info about the given semi edge.</param>
		/// <param name="elem"> the element (vertex or edge) that is incident with the semi edge.</param>
		/// <param name="semiEdge">the given semi edge.</param>
		/// <returns> an array list of semi edges that keeps info about this incident element and the semi edge.
		/// </returns>
		private java.util.HashMap privatePutToIncident(java.util.HashMap incident, GraphElement elem, SemiEdge semiEdge)
		{
			if (incident == null)
			{
				incident = new java.util.HashMap();
			}
			// An end without an id is left out of the index, but the map is still created and
			// returned.
			if (privateIsValid(elem))
			{
				java.util.ArrayList semiEdges = (java.util.ArrayList) incident.get(elem.getId());
				if (semiEdges == null)
				{
					semiEdges = new java.util.ArrayList();
					incident.put(elem.getId(), semiEdges);
				}
				semiEdges.add(semiEdge);
			}
			return incident;
		}
		
		/// <summary> Removes info about the given semi edge using its ends.
		/// 
		/// </summary>
		/// <param name="semiEdge">the semi edge to be deleted from the keeper structures.</param>
		private void  privateRemoveFromIncident(SemiEdge semiEdge)
		{
			if (semiEdge == null)
			{
				return ;
			}
			
			if (semiEdge.startIsVertex())
			{
				privateRemoveFromIncident(this.incidentSemiEdges, semiEdge.getStart(), semiEdge);
			}
			else
			{
				privateRemoveFromIncident(this.edgeSemiEdges, semiEdge.getStart(), semiEdge);
			}
			if (semiEdge.endIsVertex())
			{
				privateRemoveFromIncident(this.incidentSemiEdges, semiEdge.getEnd(), semiEdge);
			}
			else
			{
				privateRemoveFromIncident(this.edgeSemiEdges, semiEdge.getEnd(), semiEdge);
			}
		}
		
		/// <summary> Removes the given semi edge and its incident element from the keeping structures.
		/// 
		/// </summary>
		/// <param name="incident">the semi edges structure to remove info about the given semi edge from.</param>
		/// <param name="elem"> the element (vertex or edge) that is incident with the semi edge to be removed.</param>
		/// <param name="semiEdge">the given semi edge.
		/// </param>
		private void  privateRemoveFromIncident(java.util.HashMap incident, GraphElement elem, SemiEdge semiEdge)
		{
			// Ends without an id were never indexed at add time, so there is nothing to remove for
			// them.
			if (!privateIsValid(elem))
			{
				return ;
			}
			java.util.ArrayList semiEdges = (java.util.ArrayList) incident.get(elem.getId());
			
			if (semiEdges != null && semiEdges.size() > 0)
			{
				// Emptied lists are left in the index, so a lookup may return an empty list
				// instead of null.
				ListUtil.remove(semiEdges, semiEdge);
			}
		}
		
		[com.ms.vjsharp.cor.JavaFlags(4227076)]
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public new virtual object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			System.Object tempObject;
			tempObject = base.MemberwiseClone();
			return tempObject;
		}
		
		[com.ms.vjsharp.cor.JavaFlags(4227073)]
		public override System.String ToString()
		{
			System.String tempString;
			tempString = com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
			return tempString;
		}
	}
}
