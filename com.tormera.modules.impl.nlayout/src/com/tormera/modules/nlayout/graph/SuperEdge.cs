/*
 * A GraphElement, not an Edge, that exposes only its branches, as an untyped Iterator of ids.
 */
using System;
using Iterator = java.util.Iterator;
using GraphElement = com.tormera.modules.nlayout.graph.GraphElement;
using SuperEdge = com.tormera.modules.nlayout.graph.SuperEdge;

namespace com.tormera.modules.nlayout.graph
{
	public interface SuperEdge : com.tormera.modules.nlayout.graph.GraphElement
	{
		Iterator getBranchesIds();
	}
}
