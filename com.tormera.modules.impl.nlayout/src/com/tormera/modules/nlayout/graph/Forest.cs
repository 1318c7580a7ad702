/*
 * Holds Tree objects, each reached through getTree by the GraphElementId of its entry vertex, the
 * type Tree.getEntryVertexId returns; getEntryVerticesIds yields an untyped Iterator.
 */
using System;
using Forest = com.tormera.modules.nlayout.graph.Forest;
using Tree = com.tormera.modules.nlayout.graph.Tree;
using GraphElementId = com.tormera.modules.nlayout.identification.GraphElementId;
using Iterator = java.util.Iterator;

namespace com.tormera.modules.nlayout.graph
{
	public interface Forest
	{
		void addTree(Tree tree);
		Tree getTree(GraphElementId entryVertexId);
		Iterator getEntryVerticesIds();
	}
}
