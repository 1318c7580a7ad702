using System;
using vjally.posix;
using System.Security;
using com.ms.vjcor;
using com.ms.vjsharp;
using com.ms.vjsharp.cor;
using java.lang;
namespace com.elrevia.velbero.core
{
	using AptModel = com.elrevia.velbero.apt.AptModel;
	using AptVisitorContext = com.elrevia.velbero.apt.AptVisitorContext;
	using AutoBoxing = System.Object;
	using AutoUnboxing = System.Object;
	/**
	*  The code inspector interface is an interface to an object that 
	* implements this interface is responsible for running analyzers
	* and producing messages for the reports plugins.
	*/
	[JavaInterfaces("1;com/elrevia/velbero/core/IExtension;")]
	public interface ICodeInspector:IExtension
	{
		/// Configures the analyzer registry
		void  configureRegistry(IAnalyzerRegistry registry);
		/// Pushes the user configured visitor context.
		void  pushContext(AptVisitorContext ctx);
		/// <summary>
		/// Runs over a whole AptModel for one IProject. The analyzers array picks the descriptors
		/// for this run, and jobControl is the shared JobControl type.
		/// </summary>
		void  run(AptModel model, IProject project, IAnalyzerDescriptor[] analyzers, JobControl jobControl);
	}

}
