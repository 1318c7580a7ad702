using System;

namespace com.tormera.modules.impl.nlayout.graph.edge
{
	using com.tormera.modules.impl.nlayout.graph.processor;
	using com.tormera.modules.impl.nlayout.graph.structure.impl.semiedges;
	using com.tormera.modules.impl.nlayout.util.operation;
	using com.tormera.modules.nlayout.graph;
	using com.tormera.modules.nlayout.graph.edge;
	using com.tormera.modules.nlayout.identification;
	using com.ms.vjsharp.cor;
	
	/// <summary>
	/// Static helpers that keep semiedges and edge bodies consistent when vertices and edges are
	/// moved or removed.
	/// </summary>
	public abstract class EdgesUtil
	{
		private const sbyte EDGE_ELEMENT_TYPE = 2;
		
		/// <summary> Find all  semiedges which are  incident  to  removed vertex  and  remove
		/// them  from the  keeper. Lines  are going  from edge to the  outside of
		/// graph, thus, tehoretically, the deletion of a  vertex has to influence
		/// them.
		/// </summary>
		/// <param name="semiedgesKeeper">the keeper of the semiedges
		/// </param>
		/// <param name="vertexId">id of the removed vertex
		/// </param>
		/// <param name="parentGraph">the graph which holds the vertex
		/// </param>
		public static void  deleteIncidentSemiEdgesDeeply(SemiedgesKeeper semiedgesKeeper, GraphElementId vertexId, Graph parentGraph)
		{
			// check valid date
			if (semiedgesKeeper == null || vertexId == null)
			{
				// A null parentGraph is not checked and throws after the vertex's own semiedges
				// are already removed.
				return ;
			}
			
			// remove semiedges which are incident to gthe deleted vertec
			semiedgesKeeper.removeSemiEdges(semiedgesKeeper.getIncidentSemiEdge(vertexId));
			
			// simple edges which are incident to deleted vertex must also
			// be deleted so we get their incident semiedges and these will
			// be removed from the kepper, too
			java.util.ArrayList simpleEdges = parentGraph.getIncidentSimpleEdges(vertexId);
			// Each simple edge of the vertex loses its semiedges too, because they hang off an
			// edge that is going away.
			for (int i = 0; i < simpleEdges.size(); i++)
			{
				deleteSemiEdgesIncidentToSimpleEdge(semiedgesKeeper, (SimpleEdge) simpleEdges.get(i));
			}
		}
		
		
		/// <summary>  the edge which  will be deleted  from the edge should  not
		/// contain any  semiedfes anymore
		/// </summary>
		public static void  deleteSemiEdgesIncidentToSimpleEdge(SemiedgesKeeper semiedgesKeeper, SimpleEdge edge)
		{
			if (semiedgesKeeper == null || edge == null)
			{
				return ;
			}
			semiedgesKeeper.removeSemiEdges(semiedgesKeeper.getIncidentSemiEdge(((GraphElement) edge).getId()));
		}
		
		//#
		//# @updatedSemiedges semiedges which should be updated
		//# @movedVertices vertices which are to be moved
		//# @parallelTranstatedSimpleEdges edges whose ends has been moved parallel
		//# @updatesSimpleEdges edges whose ends position has been changed
		//# @moveVector move vector
		//#
		public static void  moveSemiEdgesAccordingCommonMovement(SemiedgesKeeper semiedgesKeeper, java.util.ArrayList updatedSemiedges, java.util.ArrayList movedVertices, java.util.ArrayList parallelTranstatedSimpleEdgesIds, java.util.ArrayList updatesSimpleEdgesIds, java.awt.Point moveVector)
		{
			// check validity of parameters
			if (semiedgesKeeper == null || updatedSemiedges == null || moveVector == null)
			{
				return ;
			}
			// Invalid or null entries are skipped without failing the whole batch.
			for (int s = 0; s < updatedSemiedges.size(); s++)
			{
				SemiEdgeImpl semiEdge = (SemiEdgeImpl) updatedSemiedges.get(s);
				if (semiEdge == null || !semiEdge.isValid())
				{
					continue;
				}
				
				// An end counts as moved when it is a moved vertex, or an edge that was translated
				// as a whole.
				bool vertexStartAndMovedVertex = (!semiEdge.startIsVertex())?CollectionUtil.contains(parallelTranstatedSimpleEdgesIds, semiEdge.getStartId()):CollectionUtil.contains(movedVertices, semiEdge.getStart());
				// An edge end whose shape changed also needs updating but cannot be simply
				// shifted.
				bool vertexStartAndChangedEdge = !semiEdge.startIsVertex() && CollectionUtil.contains(updatesSimpleEdgesIds, semiEdge.getStartId());
				
				bool vertexEndAndMovedVertex = (!semiEdge.endIsVertex())?CollectionUtil.contains(parallelTranstatedSimpleEdgesIds, semiEdge.getEndId()):CollectionUtil.contains(movedVertices, semiEdge.getEnd());
				bool vertexEndAndChangedEdge = !semiEdge.endIsVertex() && CollectionUtil.contains(updatesSimpleEdgesIds, semiEdge.getEndId());
				
				// if both edges of semiedge were moved parallel,
				// make simple  parallel changing for this semiedge
				if (vertexStartAndMovedVertex && vertexEndAndMovedVertex)
				{
					semiEdge.applyParallelTranslation(moveVector);
				}
				// otherwise update the semiedges info according the
				// vertex position and edges position
				else
				{
					semiEdge.updateSomeEnds(vertexStartAndMovedVertex || vertexStartAndChangedEdge, vertexEndAndMovedVertex || vertexEndAndChangedEdge);
				}
			}
		}
		
		
		/// <summary> Sets positions of foot points of all labels of a given subgraph or graph.
		/// </summary>
		public static GraphSubset positionLabels(GraphImpl graph)
		{
			// Every edge is added to the subset, null ones included, as an element of type 2.
			java.util.Iterator edges = graph.getAllEdges();
			GraphSubset graphSubset = new GraphSubsetImpl();
			EdgeImpl edge;
			while (edges.hasNext())
			{
				edge = (EdgeImpl) edges.next();
				if (edge != null)
				{
					edge.positionLabels();
				}
				graphSubset.addTo((GraphElement) edge, EDGE_ELEMENT_TYPE);
			}
			return graphSubset;
		}
		
		
		/// <summary> Gets information about the bodies of the edges of the given graph.
		/// </summary>
		public static java.util.HashMap getEdgeTemplates(GraphImpl graph)
		{
			// Result maps edge id to its body template, or to null for edges without a body.
			SequenceTraverser traverser = new EdgeTemplatesTraverser(graph);
			GraphElementProcessorUser.process(traverser);
			return (java.util.HashMap) traverser.getResult();
		}
		
		
		/// <summary>
		/// edgeTemplates is expected in the shape produced by getEdgeTemplates for the same graph.
		/// </summary>
		public static void  completeEdges(GraphImpl graph, java.util.HashMap edgeTemplates)
		{
			SequenceProcessor processor = new EdgeBodiesProcessor(edgeTemplates, graph);
			GraphElementProcessorUser.process(processor);
		}
		[JavaFlags(4227076)]
		[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public virtual object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
		
		[JavaFlags(4227073)]
		public override string ToString()
		{
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}
		[JavaFlags(32)]
		[com.ms.vjsharp.cor.InnerAttribute]
		public class EdgeTemplatesTraverser:SequenceTraverser
		{
			private java.util.HashMap templates;
			public override void  doAction(GraphElement graphElement)
			{
				// Assumes every element from getAllEdges is an Edge; anything else throws a cast
				// error.
				SimpleEdgeBody body = ((Edge) graphElement).getBody();
				templates.put(graphElement.getId(), (body != null)?body.getTemplate():null);
			}
			
			public override System.Object getResult()
			{
				System.Object temp_Object = templates;
				return temp_Object;
			}
			
			[JavaFlags(16)]
			public readonly GraphImpl graph;
			
			public override java.util.Iterator elements()
			{
				java.util.Iterator temp_Iterator = graph.getAllEdges();
				return temp_Iterator;
			}
			
			
			public EdgeTemplatesTraverser(GraphImpl graph)
			{
				this.graph = graph;
				templates = new java.util.HashMap();
			}
		}
		[JavaFlags(32)]
		[com.ms.vjsharp.cor.InnerAttribute]
		public class EdgeBodiesProcessor:SequenceProcessor
		{
			public override void  doAction(GraphElement graphElement)
			{
				if (graphElement == null)
				{
					return ;
				}
				GraphElementId edgeId = graphElement.getId();
				SimpleEdgeBody body = ((Edge) graphElement).getBody();
				if (body != null)
				{
					// Edges missing from the map are completed with a null list.
					body.completeBody((java.util.ArrayList) edgeTemplates.get(edgeId));
				}
			}
			
			[JavaFlags(16)]
			public readonly java.util.HashMap edgeTemplates;
			
			[JavaFlags(16)]
			public readonly GraphImpl graph;
			
			public override java.util.Iterator elements()
			{
				java.util.Iterator temp_Iterator = graph.getAllEdges();
				return temp_Iterator;
			}
			
			public EdgeBodiesProcessor(java.util.HashMap edgeTemplates, GraphImpl graph)
			{
				this.edgeTemplates = edgeTemplates;
				this.graph = graph;
			}
		}
	}
}
