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
	*  The code inspector descriptor interface is a base interface for all code inspector plugin
	* descriptors.
	*/
	[JavaInterfaces("1;com/elrevia/velbero/core/IExtensionDescriptor;")]
	public interface ICodeInspectorDescriptor:IExtensionDescriptor
	{
		/// Creates an executable code inspector of an extension.
		/// @see #createExecutableExtension
		ICodeInspector createExecutableCodeInspector();
		/// Returns the analyzer registry
		IAnalyzerRegistry getRegistry();
	}

}
