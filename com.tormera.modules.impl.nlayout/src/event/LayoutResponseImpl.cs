using System;
namespace com.tormera.modules.impl.nlayout.@event
{
	
	using Graph = com.tormera.modules.nlayout.graph.Graph;
	using Edge = com.tormera.modules.nlayout.graph.Edge;
	using Vertex = com.tormera.modules.nlayout.graph.Vertex;
	using EdgeInfo = com.tormera.modules.nlayout.graph.info.EdgeInfo;
	using VertexInfo = com.tormera.modules.nlayout.graph.info.VertexInfo;
	using GraphElementId = com.tormera.modules.nlayout.identification.GraphElementId;
	using ManagerResponse = com.tormera.modules.nlayout.algorithm.ManagerResponse;
	using VerticesModification = com.tormera.modules.nlayout.fsm.VerticesModification;
	using EdgesModification = com.tormera.modules.nlayout.fsm.EdgesModification;
	
	/// <summary>
	/// Wraps an algorithm ManagerResponse. Every query falls back to null or false while no
	/// response is set.
	/// </summary>
	public class LayoutResponseImpl : com.tormera.modules.nlayout.@event.LayoutResponse
	{
		private ManagerResponse managerResponse;
		
		private bool doLayoutResult;
		
		public LayoutResponseImpl()
		{
			// The result stays false until setResult is called; nothing here derives it from
			// managerResponse.
			doLayoutResult = false;
		}
		
		public LayoutResponseImpl(ManagerResponse managerResponse)
		{
			doLayoutResult = false;
			this.managerResponse = managerResponse;
		}
		
		/// <summary> Sets algorithm layout result.
		/// 
		/// </summary>
		/// <param name="managerResponse">
		/// info default implementation sends ManagerResponse inherited from
		/// {@link com.tormera.modules.nlayout.fsm.VerticesModification},
		/// {@link com.tormera.modules.nlayout.fsm.EdgesModification}
		/// interfaces. So call developer can implement response based on
		/// this information (change info class for example)
		/// 
		/// </param>
		public virtual void setManagerResponse(ManagerResponse managerResponse)
		{
			this.managerResponse = managerResponse;
		}
		
		/// <summary> Returns result of algorithm manager response for information.
		/// Result is true if algorithm was really performed or no.
		/// 
		/// </summary>
		/// <returns> result of doLayout call.
		/// 
		/// </returns>
		public virtual bool getResult()
		{
			return doLayoutResult;
		}
		
		/// <summary> Sets result of algorithm manager response for information.
		/// 
		/// </summary>
		/// <param name="doLayoutResult">
		/// result of doLayout call.
		/// 
		/// </param>
		public virtual void setResult(bool doLayoutResult)
		{
			this.doLayoutResult = doLayoutResult;
		}
		
		/// <summary> Returns iterator over layouted nodes for
		/// processing these nodes by GraphManager or for reporting.
		/// 
		/// </summary>
		/// <returns> iterator over vertices inherited from {@link
		/// VertexInfo} class, because
		/// info class described all vertices properties. Class can
		/// contain additional info if it is implemented by call developer.
		/// </returns>
		public virtual java.util.Iterator getVerticesInfos()
		{
			// Returns null here, not an empty iterator, so callers must check for null before
			// iterating.
			if (managerResponse == null)
			{
				return null;
			}
			
			// Each call creates a fresh iterator over the graph's current vertex ids.
			return new IteratorAnonymousInnerClassHelper2(this, managerResponse.getGraph());
		}
		
		/// <summary> Returns iterator over just layouted edges for
		/// processing these edges by GraphManager or further reporting.
		/// 
		/// </summary>
		/// <returns> iterator over edges inherited from {@link
		/// EdgeInfo} class, because
		/// info class described all vertices properties. Class can
		/// contain additional info if it is implemented by call developer.
		/// </returns>
		public virtual java.util.Iterator getEdgesInfos()
		{
			// Returns null rather than an empty iterator when no response is set.
			if (managerResponse == null)
			{
				return null;
			}
			
			return new IteratorAnonymousInnerClassHelper(this, managerResponse.getGraph());
		}
		
		public virtual bool wereVertexPositionsChanged()
		{
			if (managerResponse == null)
			{
				return false;
			}
			return managerResponse.wereVertexPositionsChanged();
		}
		public virtual bool wereVertexSizesChanged()
		{
			if (managerResponse == null)
			{
				return false;
			}
			return managerResponse.wereVertexSizesChanged();
		}
		public virtual bool wereEdgeStructuresChanged()
		{
			if (managerResponse == null)
			{
				return false;
			}
			return managerResponse.wereEdgeStructuresChanged();
		}
		
		override public System.String ToString()
		{
			return "";
		}
		
		/// <summary>
		/// Walks simple edges first and then semi-edges, returning each edge's info.
		/// </summary>
		private class IteratorAnonymousInnerClassHelper : java.util.Iterator
		{
			public IteratorAnonymousInnerClassHelper(LayoutResponseImpl enclosingInstance, Graph graph)
			{
				InitBlock(enclosingInstance, graph);
			}
			private void  InitBlock(LayoutResponseImpl enclosingInstance, Graph graph)
			{
				this.enclosingInstance = enclosingInstance;
				this.graph = null;
				this.eIt = null;
				this.iIt = null;
				this.graph = graph;
				if (this.graph != null)
				{
					eIt = this.graph.simpleEdgesIds();
					iIt = this.graph.semiEdgesIds();
				}
			}
			private LayoutResponseImpl enclosingInstance;
			private Graph graph;
			private java.util.Iterator eIt;
			private java.util.Iterator iIt;
			
			public virtual System.Object next()
			{
				// Switches to semi-edges only once simple edges run out. Both iterators are
				// dereferenced without checks, so call next only after hasNext returns true.
				java.util.Iterator nextIt = (!eIt.hasNext())?iIt:eIt;
				
				Edge e = graph.getEdge((GraphElementId) nextIt.next());
				EdgeInfo info = e.getInfo();
				// Every returned info is marked unsynchronized, so each edge visited here counts
				// as changed. The flag is set on the edge's own info object.
				info.setSynchronized(false);
				return info;
			}
			
			public virtual bool hasNext()
			{
				// Reports false for a null graph, because no id iterators are made in that case.
				return (graph != null) && (((eIt != null) && eIt.hasNext()) || ((iIt != null) && iIt.hasNext()));
			}
			
			/// <summary>
			/// Removal is ignored here, unlike the vertex iterator.
			/// </summary>
			public virtual void  remove()
			{
			}
		}
		
		private class IteratorAnonymousInnerClassHelper2 : java.util.Iterator
		{
			public IteratorAnonymousInnerClassHelper2(LayoutResponseImpl enclosingInstance, Graph graph)
			{
				InitBlock(enclosingInstance, graph);
			}
			private void  InitBlock(LayoutResponseImpl enclosingInstance, Graph graph)
			{
				this.enclosingInstance = enclosingInstance;
				this.graph = null;
				this.it = null;
				this.graph = graph;
				if (this.graph != null)
				{
					it = this.graph.verticesIds();
				}
			}
			private LayoutResponseImpl enclosingInstance;
			private Graph graph;
			private java.util.Iterator it;
			
			public virtual System.Object next()
			{
				Vertex v = graph.getVertex((GraphElementId) it.next());
				
				VertexInfo info = v.getInfo();
				// Marks the vertex info unsynchronized as a side effect of iterating.
				info.setSynchronized(false);
				return info;
			}
			
			public virtual bool hasNext()
			{
				
				// The graph is checked first because it stays null when the graph is null.
				return (graph != null) && it.hasNext();
			}
			
			public virtual void  remove()
			{
				// Passes removal to the graph's vertex-id iterator.
				it.remove();
			}
		}
	}
}
