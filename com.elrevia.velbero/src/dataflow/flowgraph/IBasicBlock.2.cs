using System;
using vjally.posix;
using System.Security;
using com.ms.vjcor;
using com.ms.vjsharp;
using com.ms.vjsharp.cor;
namespace com.elrevia.velbero.dataflow.flowgraph
{
	using AptObject = com.elrevia.velbero.apt.AptObject;
	using AutoBoxing = System.Object;
	using AutoUnboxing = System.Object;
	public interface IBasicBlock
	{
	
		/// <summary>
		/// Flow edges are exposed in both directions, so walks can run forward or backward.
		/// </summary>
		IBasicBlock[] getSuccessors();
		IBasicBlock[] getPredecessors();
		/// A basic block is a straight-line piece of code without any jumps or jump targets;
		/// jump targets start a block, and jumps end a block.
		/// The returned ITuple object is the first in the basic block.
		ITuple getFirstTuple();
		ITuple getLastTuple();
		void  setAsReachable();
		bool isReachable();
		/// Returns the next IBasicBlock or null if there is no more blocks
		IBasicBlock getNext();
		IControlFlowGraph getCFG();
		/// <summary>
		/// Link from the block back into the syntax tree, typed as a plain AptObject.
		/// </summary>
		com.elrevia.velbero.apt.AptObject getFirstAST();
	}

}
