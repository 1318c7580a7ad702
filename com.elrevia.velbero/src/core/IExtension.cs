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
	* The extension interface is a base interface for all extensions.
	*/
	public interface IExtension
	{
		/// Called after an extension is created by @see #createExecutableExtension
		void  setParameters(IParameterRegistry registry);
	}

}
