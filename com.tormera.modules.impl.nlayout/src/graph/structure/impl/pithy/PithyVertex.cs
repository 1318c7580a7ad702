namespace com.tormera.modules.impl.nlayout.graph.structure.impl.pithy
{
	using System;
	using Vertex = com.tormera.modules.nlayout.graph.Vertex;
	using GraphElement = com.tormera.modules.nlayout.graph.GraphElement;
	using Edge = com.tormera.modules.nlayout.graph.Edge;
	using CollectionUtil = com.tormera.modules.impl.nlayout.util.operation.CollectionUtil;
	using ListUtil = com.tormera.modules.nlayout.geometry.ListUtil;
	
	/// <summary>
	/// Per-vertex adjacency record: the Vertex plus incoming and outgoing edges, neighbouring
	/// wrappers and ordered children. Lists are created lazily and stay null until first used.
	/// </summary>
	public class PithyVertex
	{
		private Vertex vertex;
		private java.util.ArrayList incomingEdges;
		private java.util.ArrayList outgoingEdges;
		private java.util.ArrayList incidentVertices;
		private java.util.ArrayList children;
		
		/// <summary> PithyVertex constructor.
		/// 
		/// </summary>
		/// <param name="vertex"> the user's object the PithyVertex has to be initialized
		/// with
		/// </param>
		/// <seealso cref="Vertex"/>
		
		/// complexity - constant
		public PithyVertex(Vertex vertex)
		{
			// vertex not set
			incomingEdges = null;
			outgoingEdges = null;
			incidentVertices = null;
			children = null;
			
			// set vertex
			this.vertex = vertex;
		}
		/// <summary> Returns an object of class Vertex associated with the PithyVertex.
		/// 
		/// </summary>
		/// <returns> Returns an object of class Vertex associated with the PithyVertex.
		/// </returns>
		public virtual Vertex getVertex()
		{
			return vertex;
		}
		/// <returns> Returns the incomingArray.
		/// </returns>
		public virtual java.util.ArrayList getIncomingEdges()
		{
			// The getters go through getNonNullArray, so callers never receive null even before
			// any list has been created.
			return CollectionUtil.getNonNullArray(incomingEdges);
		}
		/// <summary> Gets the outgoingEdges.
		/// 
		/// </summary>
		public virtual java.util.ArrayList getOutgoingEdges()
		{
			return CollectionUtil.getNonNullArray(outgoingEdges);
		}
		/// <summary> Gets the incidentArray. </summary>
		public virtual java.util.ArrayList getIncidentVertices()
		{
			return CollectionUtil.getNonNullArray(incidentVertices);
		}
		/// <summary> Gets the children. </summary>
		public virtual java.util.ArrayList getChildren()
		{
			return CollectionUtil.getNonNullArray(children);
		}
		
		/// <summary> Adds the given Edge edge to the incomingArray.
		/// 
		/// </summary>
		/// <param name="edge"> the Edge object
		/// </param>
		
		/// complexity - constant
		public virtual void  addIncomingEdge(Edge edge)
		{
			if (incomingEdges == null)
			{
				incomingEdges = new java.util.ArrayList();
			}
			incomingEdges.add(edge);
		}
		
		/// <summary> Adds the given Edge edge to the outgoingArray.
		/// 
		/// </summary>
		/// <param name="edge"> the Edge object
		/// </param>
		
		/// complexity - constant
		public virtual void  addOutgoingEdge(Edge edge)
		{
			if (outgoingEdges == null)
			{
				outgoingEdges = new java.util.ArrayList();
			}
			outgoingEdges.add(edge);
		}
		
		/// <summary> Adds the given PithyVertex vert to the incidentArray.
		/// 
		/// </summary>
		
		/// <param name="vert">the PithyVertex object
		/// </param>
		
		/// complexity - constant
		public virtual void  addIncidentVertex(PithyVertex vert)
		{
			if (incidentVertices == null)
			{
				incidentVertices = new java.util.ArrayList();
			}
			// Neighbours are kept without duplicates, so parallel edges between two vertices
			// record each neighbour only once.
			if (!incidentVertices.contains(vert))
			{
				incidentVertices.add(vert);
			}
		}
		
		/// <summary> Adds the given vertex to children.
		/// 
		/// </summary>
		/// <param name="vertex"> the child PithyVertex object</param>
		public virtual void  addChild(Vertex vertex)
		{
			if (vertex == null)
			{
				return ;
			}
			
			
			if (children == null)
			{
				children = new java.util.ArrayList();
			}
			// Children are compared by id, so a second vertex with the same id as an existing
			// child is ignored.
			if (!GraphUtil.arrayContainsGraphElement(children, vertex.getId()))
			{
				// sorts the children in order to satisfy childNo
				
				int i;
				int vertexChildNo = vertex.getChildNo();
				for (i = 0; i < children.size(); i++)
				{
					Vertex existingVertex = (Vertex) children.get(i);
					
					// The new child goes before the first child whose childNo is equal or greater.
					// With existing childNo 1, 3, 3, a new child with 3 is put at index 1, ahead
					// of the other 3s.
					if (existingVertex.getChildNo() >= vertexChildNo)
					{
						break;
					}
				}
				
				// No child has an equal or greater childNo, so the new one is appended at the end.
				if (i == children.size())
				{
					children.add(vertex);
				}
				else
				{
					children.add(i, vertex);
				}
			}
		}
		
		
		/// <summary> Removes the given Edge object from the incomingArray.
		/// 
		/// </summary>
		/// <param name="edge"> Edge object
		/// </param>
		/// <seealso cref="ListUtil.remove(java.util.ArrayList, GraphElement)"/>
		
		/// complexity is linear to quantity of PithyVertex's in-edges
		public virtual void  removeIncomingEdge(Edge edge)
		{
			if (incomingEdges != null)
			{
				ListUtil.remove(incomingEdges, edge);
			}
		}
		
		/// <summary> Removes the given edge from the outgoingArray.
		/// 
		/// </summary>
		/// <param name="edge"> Edge object
		/// </param>
		/// <seealso cref="ListUtil.remove(java.util.ArrayList, GraphElement)"/>
		
		/// complexity is linear  to quantity of PithyVertex's out-edges
		public virtual void  removeOutgoingEdge(Edge edge)
		{
			ListUtil.remove(outgoingEdges, edge);
		}
		
		/// <summary> Removes the given PithyVertex object from the incidentArray.
		/// 
		/// </summary>
		/// <param name="vert"> PithyVertex object
		/// </param>
		/// <seealso cref="remove(java.util.ArrayList, GraphElement)"/>
		
		/// complexity is linear to quantity of incident Vertices
		public virtual void  removeIncidentVertex(PithyVertex vert)
		{
			ListUtil.remove(incidentVertices, vert);
		}
		
		/// <summary> Removes the vertex from children list<p>
		/// 
		/// </summary>
		/// <param name="vertex">the child vertex to remove from the list.</param>
		/// <seealso cref="remove(java.util.ArrayList, GraphElement)">
		/// </seealso>
		public virtual void  removeChild(Vertex vertex)
		{
			ListUtil.remove(children, vertex);
		}
		
		/// <summary> Gets edges incident to the vertex.
		/// 
		/// </summary>
		/// <returns> edges incident to the vertex.
		/// </returns>
		public virtual java.util.ArrayList getIncidentEdges()
		{
			java.util.ArrayList edges = new java.util.ArrayList();
			// Outgoing edges come first; an incoming edge already listed (a self-loop adds the
			// same edge to both lists) is not repeated.
			ListUtil.addAll(edges, getOutgoingEdges());
			java.util.Iterator it = getIncomingEdges().iterator();
			System.Object o;
			while (it.hasNext())
			{
				o = it.next();
				if (!edges.contains(o))
				{
					edges.add(o);
				}
			}
			return edges;
		}
		
		/// <summary> Returns a string representatio of the vertex.</summary>
		public override System.String ToString()
		{
			System.Text.StringBuilder res = new System.Text.StringBuilder("e_in{");
			java.util.Iterator it = getIncomingEdges().iterator();
			
			while (it.hasNext())
			{
				res.Append(((Edge) it.next()).getId());
				
				res.Append(";");
			}
			
			res.Append("} e_out{");
			it = getOutgoingEdges().iterator();
			while (it.hasNext())
			{
				res.Append(((Edge) it.next()).getId());
				
				res.Append(";");
			}
			
			res.Append("} v_inc{");
			it = getIncidentVertices().iterator();
			while (it.hasNext())
			{
				res.Append(((PithyVertex) it.next()).getVertex().getId());
				
				res.Append(";");
			}
			
			res.Append("} children{");
			it = getChildren().iterator();
			while (it.hasNext())
			{
				res.Append(((Vertex) it.next()).getId());
				
				res.Append(";");
			}
			
			res.Append("}");
			return res.ToString();
		}
		
		/// <summary> Create and return a copy of this object.
		/// 
		/// </summary>
		/// <returns> a clone of this instance.
		/// </returns>
		/// <throws>  CloneNotSupportedException </throws>
		/// <summary> if the object's class does not support the Cloneable interface.
		/// All arrays are considered to implement the Cloneable interface.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(4227076)]
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public new virtual object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			System.Object tempObject;
			tempObject = base.MemberwiseClone();
			return tempObject;
		}
	}
}
