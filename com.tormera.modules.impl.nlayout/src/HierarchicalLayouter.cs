/*
 * Lays out the top-level vertices of a graph by copying them into a flat working graph, running an
 * AlgorithmWrapper on it and writing the result back. doLayout copies each child vertex and each
 * resolvable simple edge, and stores the original element id in each copy's data. It then passes
 * the working graph through the request, reads the laid-out graph from the response, and uses
 * those stored ids to move original vertices and copy edge bodies back. The id generator's gray
 * id, copied in the constructor, is set again at the end, and the original graph is returned in
 * the response.
 */
using System;
using java.awt;
namespace com.tormera.modules.impl.nlayout
{
	public class HierarchicalLayouter
	{
		/// <summary>
		/// The graph being laid out; its vertices and edges are changed in place and it is the
		/// graph finally put into the response.
		/// </summary>
		private com.tormera.modules.impl.nlayout.graph.GraphImpl g = null;
		private AlgorithmWrapper algorithmWrapper = null;

		private com.tormera.modules.nlayout.identification.GraphElementId grayId;

		public HierarchicalLayouter(AlgorithmWrapper algorithm, 
		                            com.tormera.modules.impl.nlayout.graph.GraphImpl graph)
		{
			algorithmWrapper = algorithm;
			g = graph;
			
			// A private copy of the generator's gray id, handed back to the generator at the end
			// of doLayout.
			grayId = g.getIdGenerator().getGrayId().copy();
		}		
		
		public virtual void doLayout(com.tormera.modules.nlayout.algorithm.ManagerRequest request,
		                     com.tormera.modules.nlayout.algorithm.ManagerResponse response,
		                     System.String algorithmName)
		{						
			
			// t1 to t4 only feed the timing messages written to the debug log.
			long t1 = java.lang.System.currentTimeMillis();
			
			// These early returns set nothing in the response and skip the gray id restore at the
			// end.
			if (request == null || response == null)
				return;
				
			if (g == null || g.isEmpty() || algorithmWrapper == null)
				return;
				
			com.tormera.modules.nlayout.identification.IdGenerator idGenerator = g.getIdGenerator();
			if (idGenerator == null)
				return;	
				
			// The working graph uses the original graph's id generator, so ids for its elements
			// are drawn from the same generator.
			com.tormera.modules.impl.nlayout.graph.GraphImpl layoutableGraph
				= new com.tormera.modules.impl.nlayout.graph.GraphImpl(idGenerator.getGrayId());
			
			layoutableGraph.setIdGenerator(idGenerator);				

			java.util.ArrayList children = g.getChildren(null);
			if (children == null || children.size() == 0)
				return;		
			
			java.util.ArrayList ses = com.tormera.modules.impl.nlayout.util.operation.CollectionUtil.getNonNullArray(
				g.pickUpChildSimpleEdges(g.getId()));			
					
			// Maps original ids to working-graph ids, first for vertices and later for edges, so
			// edge ends can be found among the copied vertices.
			java.util.TreeMap origVertexId_graphVertexId= new java.util.TreeMap();
			for (int i = 0; i < children.size(); i++)
			{
				com.tormera.modules.impl.nlayout.graph.VertexImpl v 
					= (com.tormera.modules.impl.nlayout.graph.VertexImpl) children.get(i);					
				
				com.tormera.modules.nlayout.identification.GraphElementId id = v.getId();
				com.tormera.modules.nlayout.identification.GraphElementId layoutableGraphVertexId = idGenerator.getGrayId();
						
				Point pos = new Point(0, 0);
				Dimension size = new Dimension(0, 0);
				// The copy starts with the original vertex's position and size.
				v.getPositionTo(pos);
				v.getSizeTo(size);				
				
				com.tormera.modules.impl.nlayout.graph.VertexImpl vc 
					= new com.tormera.modules.impl.nlayout.graph.VertexImpl(
						layoutableGraphVertexId, pos, size);
				
				// The data slot holds the original id, the only link from the copy back to the
				// original vertex after layout.
				vc.setData(id);				
				layoutableGraph.addVertex(vc);
				origVertexId_graphVertexId.put(id, layoutableGraphVertexId);
			}
		
			for (int i = 0; i < ses.size(); i++)
			{
				com.tormera.modules.impl.nlayout.graph.SimpleEdgeImpl se 
					= (com.tormera.modules.impl.nlayout.graph.SimpleEdgeImpl) ses.get(i);
				
				com.tormera.modules.nlayout.identification.GraphElementId id = se.getId();
				com.tormera.modules.nlayout.identification.GraphElementId layoutableGraphEdgeId = idGenerator.getGrayId();
				
				// Each end resolves to its nearest ancestor that is among the children, so an edge
				// into a nested vertex attaches to that vertex's top-level container.
				com.tormera.modules.nlayout.identification.GraphElementId graphVertexId_first 
					= getVertexId(se.getStartVertex(), children);
				
				com.tormera.modules.nlayout.identification.GraphElementId graphVertexId_second
					= getVertexId(se.getEndVertex(), children);
				
				// An edge is skipped when either end fails to resolve. It is also skipped when
				// both ends fall into the same child, unless its own ends are that child. Example:
				// an edge from x to y, both nested inside child A, resolves to A and A and is
				// skipped, while a loop from A to A is kept.
				if (!(graphVertexId_first == null || graphVertexId_second == null 
					|| (!(se.getStartVertex().getId().Equals(graphVertexId_first) 
                    && se.getEndVertex().getId().Equals(graphVertexId_second))
					&& graphVertexId_first.Equals(graphVertexId_second))))
				{				
					layoutableGraph.addSimpleEdge(layoutableGraphEdgeId,
                        (com.tormera.modules.nlayout.identification.GraphElementId) 
						origVertexId_graphVertexId.get(graphVertexId_first),
                        (com.tormera.modules.nlayout.identification.GraphElementId) 
						origVertexId_graphVertexId.get(graphVertexId_second),
						null);
					
					// The new edge is fetched back so that it can take the original edge id and
					// the hierarchical flag.
					com.tormera.modules.impl.nlayout.graph.SimpleEdgeImpl notLayoutableSE
						= (com.tormera.modules.impl.nlayout.graph.SimpleEdgeImpl)
							layoutableGraph.getSimpleEdge(layoutableGraphEdgeId);
					
					notLayoutableSE.setData(id);					
					notLayoutableSE.setHierarchical(se.isHierarchical());
					
					origVertexId_graphVertexId.put(id, layoutableGraphEdgeId);
				}				
			}
			
			long t2 = java.lang.System.currentTimeMillis();
			
			Debug.logMe("layoutable graph composition takes up " + (t2 - t1) + " ms", false);
									
			request.setGraph(layoutableGraph);
			// The algorithm reads the working graph from the request and leaves its result in the
			// response.
			algorithmWrapper.doLayout(request, response, algorithmName);
												
			long t3 = java.lang.System.currentTimeMillis();
			Debug.logMe("full layout takes up " + (t3 - t2) + " ms", false);
			
			com.tormera.modules.nlayout.graph.Graph layoutedGraph = response.getGraph();
			// Without a result graph, the original graph keeps its old geometry.
			if (layoutedGraph == null) 
				return;
				
			
			Debug.logMe("HierarchicalLayouter::doLayout() \n" + Debug.getSeparator("#", 20) 
						+ "\nlayoutedGraph(after doLayout() call) = \n" + layoutedGraph
						+ "\n", false);									
						
			java.util.Iterator layouted_vertices_ids = layoutedGraph.verticesIds();
			while (layouted_vertices_ids.hasNext())
			{
				com.tormera.modules.nlayout.graph.Vertex origV  = layoutedGraph.getVertex(
				(com.tormera.modules.nlayout.identification.GraphElementId) layouted_vertices_ids.next());
				
				com.tormera.modules.nlayout.identification.GraphElementId origV_id =
				(com.tormera.modules.nlayout.identification.GraphElementId) origV.getData();
				
				// Each laid-out vertex's data gives the original vertex, which is moved to the new
				// position together with its successors.
				g.moveWithSuccessors(origV_id, origV.getPositionTo(null));	
			}	
			
			
			java.util.Iterator layouted_ses_ids = layoutedGraph.simpleEdges();
			while (layouted_ses_ids.hasNext())
			{
				com.tormera.modules.impl.nlayout.graph.SimpleEdgeImpl origSE 
					= (com.tormera.modules.impl.nlayout.graph.SimpleEdgeImpl) layouted_ses_ids.next();
				
				com.tormera.modules.nlayout.identification.GraphElementId origSE_id
					= (com.tormera.modules.nlayout.identification.GraphElementId) origSE.getData();
				
				com.tormera.modules.impl.nlayout.graph.SimpleEdgeImpl tmSE 
					= (com.tormera.modules.impl.nlayout.graph.SimpleEdgeImpl) g.getEdge(origSE_id);
				
				com.tormera.modules.nlayout.graph.edge.SimpleEdgeBody seBody = origSE.getBody();
				// If the algorithm left an edge without a body, a default body is computed on the
				// laid-out edge first.
				if (seBody == null)
				{
					origSE.calculateDefaultBody();
					seBody = origSE.getBody();
				}
					
				// The body is set on the original edge found through the stored id, and updateEnds
				// is called on it.
				tmSE.setBody(seBody.getStructureCopy());
				tmSE.updateEnds();				
			}
								
			// Semi-edges were not copied into the working graph, so their default bodies are
			// recalculated after the vertices have moved.
			java.util.Iterator semiEdges = g.semiEdges();
			if (semiEdges != null)
			{
				while (semiEdges.hasNext())
				{
					com.tormera.modules.nlayout.graph.Edge e = (com.tormera.modules.nlayout.graph.Edge) semiEdges.next();
					e.calculateDefaultBody();
				}
			}
			
			long t4 = java.lang.System.currentTimeMillis();
			Debug.logMe("graph restoration takes up " + (t4 - t3) + " ms", false);
			g.getIdGenerator().setGrayId(grayId);
			response.setGraph(g);								
		}
		
		
		/**
	    * Gets graph id for the first parent belonging to given vertices sequence.
		*/
		private static com.tormera.modules.nlayout.identification.GraphElementId getVertexId(
		com.tormera.modules.nlayout.graph.Vertex v, java.util.ArrayList vertices)
		{
			// Returns null for null input, or when neither v nor any of its ancestors is in the
			// list. Example: with children [A, B] and x nested in A, calling getVertexId(x)
			// returns A's id.
			if (v == null || vertices == null)
				return null;
				
			com.tormera.modules.nlayout.graph.Vertex vertex = v;
			while (vertex != null)
			{	
				if (vertices.contains(vertex))
					return vertex.getId();
				vertex = vertex.getParent();
			}
			
			return null;
		}
			
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		[com.ms.vjsharp.cor.JavaFlags(4227076)]
		public virtual System.Object MemberwiseClone()
		{
			// Calls the J# runtime's clone helper on this object, then returns the base shallow
			// member-wise copy.
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
		
		[com.ms.vjsharp.cor.JavaFlags(4227073)]
		public override System.String ToString()
		{
			// Delegates to the J# runtime's Java-style string form of the object.
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this)
			;
		}
	}
}
