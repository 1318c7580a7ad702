/*
 * Declares three kinds of graph traversal: topological, DeepFirst and BreathFirst. Each kind has a
 * get form that returns a Traverse and an apply form that runs a GraphApplicableFunction over the
 * graph.
 */
using System;
using com.tormera.modules;
using com.tormera.modules.nlayout;
using com.tormera.modules.nlayout.graph;
using com.tormera.modules.nlayout.graph.structure;
using com.tormera.modules.nlayout.identification;

namespace com.tormera.modules.nlayout.graph.structure
{
	public interface TraversalCenter
	{
		com.tormera.modules.nlayout.graph.structure.Traverse getTopologicalTraversal(com.tormera.modules.nlayout.graph.Graph graph);
		void applyTopologicalTraversal(Graph graph, GraphApplicableFunction actor);
		/// <summary>
		/// The DeepFirst and BreathFirst forms take an ArrayList of start vertex ids, and only the
		/// DeepFirst forms also take the bool order flag.
		/// </summary>
		com.tormera.modules.nlayout.graph.structure.Traverse getDeepFirstTraversal(com.tormera.modules.nlayout.graph.Graph graph, java.util.ArrayList startVertexIds, bool order);
		void applyDeepFirstTraversal(Graph graph, java.util.ArrayList startVertexIds, GraphApplicableFunction actor, bool order);
		com.tormera.modules.nlayout.graph.structure.Traverse getBreathFirstTraversal(com.tormera.modules.nlayout.graph.Graph graph, java.util.ArrayList startVertexIds);
		void applyBreathFirstTraversal(Graph graph, java.util.ArrayList startVertexIds, GraphApplicableFunction actor);
	}
}
