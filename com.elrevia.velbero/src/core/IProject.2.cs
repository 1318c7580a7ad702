using System;
using vjally.posix;
using System.Security;
using com.ms.vjcor;
using com.ms.vjsharp;
using com.ms.vjsharp.cor;
using java.lang;
namespace com.elrevia.velbero.core
{
	using AptDeclaration = com.elrevia.velbero.apt.AptDeclaration;
	using AutoBoxing = System.Object;
	using AutoUnboxing = System.Object;
	/**
	*  The project interface is an interface to an object that describes a project
	* during analysis.
	*/
	public interface IProject
	{
		// Returns the project name.
		System.String getProjectName();
		// Sets the project name.
		void  setProjectName( System.String projectName);
		// Returns the log for this analysis run.
		ILog getLog();
		// Returns true if assertions have been enabled.
		bool isAssertEnabled();
		// Enables or disables assertions.
		void  enableAssert( bool enabled);
		// Returns the tab size used in the report messages.
		int getTabSize();
		// Sets the tab size used in the report messages.
		void  setTabSize( int tabSize);
	
		/// <summary>
		/// Typed as AptDeclaration, the shared base of packages and variables including properties,
		/// so callers check getKind before casting any element.
		/// </summary>
		AptDeclaration[] getDeclarations();
	
		bool isFull();
	}

}
