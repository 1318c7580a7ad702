using System;
using vjally.posix;
using System.Security;
using com.ms.vjcor;
using com.ms.vjsharp;
using com.ms.vjsharp.cor;
using java.io;
namespace com.elrevia.velbero.core.plugin.report
{
	using IParameterRegistry = com.elrevia.velbero.core.IParameterRegistry;
	using IProject = com.elrevia.velbero.core.IProject;
	using AutoBoxing = System.Object;
	using AutoUnboxing = System.Object;
	/**
	* The reporter interface defines a reporter plugin type.  Reporters accept
	* as input a message list and build a representation of a report from the
	* information in the messages.
	*/
	
	public interface IReporter
	{
		/// Returns the name of the reporter.
		System.String name();
	
		/// Returns the description of the reporter.
		System.String description();
	
		/// Returns the internal id's of the analyzers that the report requires to execute.
		System.String[] analyzersRequired();
	
		/// Returns the required message filters for this reporter.
		IMessageFilter[] filtersRequired();
	
		/// Returns the parameter registry
		IParameterRegistry getParameterRegistry();
		
		/// Generates the report into the specified file, using the given message list.
		/// <param name="dir">Ifnot null, an output directory for generated content to items served by reports</param>
		/// <param name="out">Not null, a stream representing the final generated report</param>
		/// <param name="in">Not null, the set of messages to be filtered and generated</param>
		/// <param name="jobControl"> may be null</param>
		void  generate(java.io.File dir, PrintStream @out, MessageList @in, System.String theProjectName, JobControl jobControl);
	}

}
