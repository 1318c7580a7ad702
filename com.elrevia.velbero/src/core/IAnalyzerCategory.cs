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
	*  The analyzer category interface is an interface to an object that describes a category
	* of analyzers in the static analysis architecture.
	*/
	public interface IAnalyzerCategory
	{
		IAnalyzerCategory getCategory();
		System.String getId();
		System.String getName();
		IAnalyzerCategory[] getCategories();
		IAnalyzerDescriptor[] getDescriptors();
		void  addDescriptor(IAnalyzerDescriptor desc);
		void  addCategory(IAnalyzerCategory cat);
		/// <summary>
		/// Exposes a copy through the interface. System.Object's own MemberwiseClone is protected
		/// and makes only a shallow copy.
		/// </summary>
		System.Object MemberwiseClone();
	}

}
