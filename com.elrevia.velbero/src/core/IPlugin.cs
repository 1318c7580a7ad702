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
	/// <summary>
	/// Kept apart from IExtension. A plugin gets lifecycle calls but has no parameter registry of
	/// its own.
	/// </summary>
	public interface IPlugin
	{
		/// Called when the plugin is loaded
		void  startup();
		/// Called when the plugin is unloaded
		void  shutdown();
	}

}
