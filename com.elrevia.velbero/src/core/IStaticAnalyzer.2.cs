using System;
using vjally.posix;
using System.Security;
using com.ms.vjcor;
using com.ms.vjsharp;
using com.ms.vjsharp.cor;
using java.io;
using java.lang;
using java.net;
using java.util;
namespace com.elrevia.velbero.core
{
	using AptModel = com.elrevia.velbero.apt.AptModel;
	using AutoBoxing = System.Object;
	using AutoUnboxing = System.Object;
	/**
	*  The static analysis service is a service that is used in the CAD-E architecture
	* to provide only static analysis capabilities.
	*/
	
	public interface IStaticAnalyzer
	{
		/// <summary>
		/// Start-up reports success as bool rather than through an exception, so callers check the
		/// result.
		/// </summary>
		bool init( System.String[] pluginPath,  URL[] pluginPropPath,  ClassLoader[] loaders);
	
		// Called by workbench/build tools
		void  shutdown();
	
		ILog getLog();
	
		ICodeInspectorDescriptor[] getCodeInspectors();
	
		ICodeInspectorDescriptor getCodeInspector( System.String id);
	
		/// <summary>
		/// Note the plural name: this overload takes a category string, while getCodeInspector
		/// takes an id.
		/// </summary>
		ICodeInspectorDescriptor[] getCodeInspectors( System.String category);
	
		IExtensionDescriptor[] getExtensions();
	
		IExtensionDescriptor getExtension( System.String id);
	
		/// <summary>
		/// Analyzers come as an untyped java.util.List here, but as an IAnalyzerDescriptor array in
		/// ICodeInspector.run, so the elements need casting.
		/// </summary>
		void  run(AptModel model, IProject project, java.util.List analyzers, JobControl jobControl);
	
		/// <summary>
		/// Save and load take the same File and List pair and both report success as bool.
		/// </summary>
		bool saveSettings( java.io.File configFile,  java.util.List descriptors);
		bool loadSettings( java.io.File configFile,  java.util.List descriptors);
	}

}
