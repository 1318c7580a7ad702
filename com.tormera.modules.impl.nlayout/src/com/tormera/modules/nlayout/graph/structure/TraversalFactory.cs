/*
 * Declares a factory that returns new Traverse instances and a TraversalCenter that computes
 * traversals.
 */
using System;
using com.tormera.modules;
using com.tormera.modules.nlayout.graph.structure;

namespace com.tormera.modules.nlayout.graph.structure
{
	public interface TraversalFactory
	{
		com.tormera.modules.nlayout.graph.structure.Traverse createTraverse();
		com.tormera.modules.nlayout.graph.structure.TraversalCenter getTraversalCenter();
	}
}
