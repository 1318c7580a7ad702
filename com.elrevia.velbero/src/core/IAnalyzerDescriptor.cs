using System;
using vjally.posix;
using System.Security;
using com.ms.vjcor;
using com.ms.vjsharp;
using com.ms.vjsharp.cor;
namespace com.elrevia.velbero.core
{
	using AutoBoxing = System.Object;
	using AutoUnboxing = System.Object;
	/**
	*  The analyzer descriptor interface is an interface to an object that describes an analyzer
	* in the static analysis architecture.
	*/
	public interface IAnalyzerDescriptor
	{
		/// Id of the severity parameter
		public const System.String PARAM_SEVERITY_ID = "severity";
		/// Id of the enabled parameter
		public const System.String PARAM_ENABLED_ID = "enabled";
		/// The code inspector of this analyzer is perform by the code inspector.
		/// @see com.elrevia.velbero.core.ICodeInspectorDescriptor
		ICodeInspectorDescriptor getInspector();
		/// Returns the category of this analyzer.
		IAnalyzerCategory getCategory();
		/// Returns the analyzer id which must be unique with each analyzer.
		System.String getId();
		/// Returns the name of the analyzer that can be displayed to the user
		System.String getName();
		/// Returns the implementation class name used to perform the analysis.
		System.String getImplementation();
		/// Returns the library where the implementation class is located.
		System.String getLibrary();
		/// Returns the parameter registry
		IParameterRegistry getParameterRegistry();
		/// Yet an another clone.
		System.Object MemberwiseClone();
	}

}
