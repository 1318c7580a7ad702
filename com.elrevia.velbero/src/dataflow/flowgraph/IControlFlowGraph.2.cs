/*
 * A control flow graph exposing its first basic block, its tuple list, its value table and the
 * loops found in it.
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
	public interface IControlFlowGraph
	{
	
		///@return first BasicBlock in the Flow Graph
		IBasicBlock getBasicBlockList();
	
		ITuple getTupleList();
		IValueTable getValueTable();
	
		IJavaLoop[] getLoops();
	}

}
