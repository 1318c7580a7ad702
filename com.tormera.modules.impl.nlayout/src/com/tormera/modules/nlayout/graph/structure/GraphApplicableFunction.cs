/*
 * A callback with one method, doSomething, which receives a single TraversedGraphElement per call
 * and returns nothing.
 */
using System;
using com.tormera.modules;
using com.tormera.modules.nlayout;
using com.tormera.modules.nlayout.graph;
using com.tormera.modules.nlayout.graph.structure;
using com.tormera.modules.nlayout.identification;

namespace com.tormera.modules.nlayout.graph.structure
{
	public interface GraphApplicableFunction
	{
		void doSomething(com.tormera.modules.nlayout.graph.structure.TraversedGraphElement graphEl);
	}
}
