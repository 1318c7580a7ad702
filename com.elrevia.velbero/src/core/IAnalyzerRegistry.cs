/*
 * Holds analyzer categories and descriptors. It returns either the full arrays or a single entry
 * looked up by its string id.
 */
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
	public interface IAnalyzerRegistry
	{
		IAnalyzerCategory[] getCategories();
		IAnalyzerCategory getCategory(System.String id);
		IAnalyzerDescriptor[] getDescriptors();
		IAnalyzerDescriptor getDescriptor(System.String id);
	}

}
