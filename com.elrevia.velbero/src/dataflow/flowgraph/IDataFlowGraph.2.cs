/*
 * A control flow graph that can also run local dataflow analysis on itself through
 * doLocalDataflowAnalysis.
 */
using System;
using vjally.posix;
using System.Security;
using com.ms.vjcor;
using com.ms.vjsharp;
using com.ms.vjsharp.cor;
namespace com.elrevia.velbero.dataflow.flowgraph
{
	using AutoBoxing = System.Object;
	using AutoUnboxing = System.Object;
	[JavaInterfaces("1;com/elrevia/velbero/dataflow/flowgraph/IControlFlowGraph;")]
	public interface IDataFlowGraph:IControlFlowGraph
	{
	
		/// Optimize the the graph
		void  doLocalDataflowAnalysis();
	}

}
