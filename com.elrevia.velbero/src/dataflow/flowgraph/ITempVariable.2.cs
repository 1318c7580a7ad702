/*
 * A temporary variable in the flow graph; sourceTuple returns the tuple it comes from.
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
	[JavaInterfaces("1;com/elrevia/velbero/dataflow/flowgraph/IVar;")]
	public interface ITempVariable:IVar
	{
	
		/// Gets the source tuples.
		ITuple sourceTuple();
	}

}
