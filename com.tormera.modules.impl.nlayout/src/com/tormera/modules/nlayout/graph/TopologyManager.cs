/*
 * Computes structural views of a Graph: connected components in three forms, the components, their
 * vertex contents and their roots, each an untyped ArrayList; a spanning Tree from a given root;
 * and spanning forests, one topological and one hierarchical with an inverseHierarchy flag.
 */
namespace com.tormera.modules.nlayout.graph
{
	public interface TopologyManager
	{
		java.util.ArrayList getConnectedComponents(com.tormera.modules.nlayout.graph.Graph graph);
		java.util.ArrayList getConnectedComponentsVertexContents(com.tormera.modules.nlayout.graph.Graph graph);
		java.util.ArrayList getConnectedComponentsRoots(com.tormera.modules.nlayout.graph.Graph graph);
		com.tormera.modules.nlayout.graph.Forest getSpanningTopologyForest(com.tormera.modules.nlayout.graph.Graph graph);
		com.tormera.modules.nlayout.graph.Tree getSpanningTree(com.tormera.modules.nlayout.graph.Graph graph, com.tormera.modules.nlayout.identification.GraphElementId rootId);
		com.tormera.modules.nlayout.graph.Forest getSpanningHierarchicalForest(com.tormera.modules.nlayout.graph.Graph graph, bool inverseHierarchy);
	}
}
