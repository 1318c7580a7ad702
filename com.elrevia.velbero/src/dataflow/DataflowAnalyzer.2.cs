using System;
using vjally.posix;
using System.Security;
using com.ms.vjcor;
using com.ms.vjsharp;
using com.ms.vjsharp.cor;
namespace com.elrevia.velbero.dataflow
{
	using FSA = com.elrevia.velbero.dataflow.fsa.FSA;
	using AptMethod = com.elrevia.velbero.apt.AptMethod;
	using AutoBoxing = System.Object;
	using AutoUnboxing = System.Object;
	/**
	* This interface must be implemented by all dataflow analyzers.  An instance
	* of the implementing class will be used to analyze a single method.
	*/
	
	public interface DataflowAnalyzer
	{
		/// <summary>
		/// Receives one method together with an FSA array. One analyzer instance serves a single
		/// method.
		/// </summary>
		void  analyze(AptMethod method, FSA[] fsa);
	}

}
