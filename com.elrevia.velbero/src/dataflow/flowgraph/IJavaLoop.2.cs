/*
 * Describes one loop. It tells whether the entry is reachable and whether the loop runs forever,
 * zero times or once. It also gives the nested loops and the statement it comes from, and offers
 * check and print operations.
 */
using System;
using vjally.posix;
using System.Security;
using com.ms.vjcor;
using com.ms.vjsharp;
using com.ms.vjsharp.cor;
namespace com.elrevia.velbero.dataflow.flowgraph
{
	using AptStatement = com.elrevia.velbero.apt.AptStatement;
	using AutoBoxing = System.Object;
	using AutoUnboxing = System.Object;
	public interface IJavaLoop
	{
		bool entryIsReachable();
	
		bool isForeverLoop();
		bool isZeroIterationsLoop();
		bool isExecuteOnceLoop();
		IJavaLoop[] subLoops();
		com.elrevia.velbero.apt.AptStatement stmt();
		void  check();
	
		void  print(java.io.PrintStream @out);
	}

}
