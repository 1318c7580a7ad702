/*
 * The base contract shared by vertices, edges, graphs, trees and super edges: an id, bounds, a
 * copy, a validity test, translation by a move vector, painting, an attached data object and a
 * parent Vertex, with getParentGraph typed as Graph.
 */
namespace com.tormera.modules.nlayout.graph
{
	public interface GraphElement
	{
		java.awt.Rectangle getBounds();
		com.tormera.modules.nlayout.graph.GraphElement getCopy();
		bool isValid();
		void scan(com.tormera.modules.nlayout.graph.GraphElement elementToScan);
		void applyParallelTranslation(java.awt.Point moveVector);
		void paint(java.awt.Graphics g);
		void setId(com.tormera.modules.nlayout.identification.GraphElementId id);
		com.tormera.modules.nlayout.identification.GraphElementId getId();
		void setData(System.Object data);
		System.Object getData();
		com.tormera.modules.nlayout.graph.Vertex getParent();
		void setParent(com.tormera.modules.nlayout.graph.Vertex parent);
		com.tormera.modules.nlayout.graph.Graph getParentGraph();
		bool isElementVerticalRelative(com.tormera.modules.nlayout.identification.GraphElementId elementId);
	}
}
