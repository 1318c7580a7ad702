using System;
using vjally.posix;
using System.Security;
using com.ms.vjcor;
using com.ms.vjsharp;
using com.ms.vjsharp.cor;
namespace com.elrevia.velbero.core.plugin.report
{
	using AutoBoxing = System.Object;
	using AutoUnboxing = System.Object;
	/**
	* The report message interface is an interface to an object that holds message
	* information for the report plugin. Information about analyzers that generated 
	* this message, the location of the message and severity can be obtained.
	*
	* The message itself is localized to the locale it got created in.
	*/
	public interface IReportMessage
	{
	
		/// Return the id of the analyzer that created this message.
		IAnalyzerDescriptor getAnalyzer();
	
		/// Returns the kind of FIC object that triggered the message report.
		int getAptObjectKind();
	
		/// Returns the name of the compilation unit
		System.String getCompilationUnitName();
	
		/// Returns the file name of the log message.
		System.String getFileName();
	
		/// Returns the message text. The message is localized to the operating system locale.
		System.String getMessage();
	
		/// Returns the method name of the log message, if it is known.
		System.String getMethodName();
	
		/// Returns the package name of the log message.
		System.String getPackageName();
	
		/// Returns the project name of the log message.
		System.String getProjectName();
	
		/// Returns the problem severity
		int getProblemSeverity();
	
		/// Returns the starting column of the problem
		int getStartColumn();
	
		/// Returns the starting line of the problem
		int getStartLine();
	
		/// Returns all sub messages of this message.
		IReportMessage[] getSubMessages();
	
		/// Returns the type name, including all parent type names, of the log message, if it is known.
		System.String getTypeName();
	}

}
