using System;
using vjally.posix;
using System.Security;
using com.ms.vjcor;
using com.ms.vjsharp;
using com.ms.vjsharp.cor;
using java.net;
namespace com.elrevia.velbero.core
{
	using AutoBoxing = System.Object;
	using AutoUnboxing = System.Object;
	/**
	* The CEP extension descriptor is the base interface for all CEP extension description
	* interfaces.
	*/
	public interface IExtensionDescriptor
	{
	
		/// Returns the id of this extension
		System.String getId();
	
		/// Returns the name of this extension
		System.String getName();
	
		/// Returns the category this extension belong to
		System.String getCategory();
	
		/// The location of the extension plugin.
		java.net.URL getLocation();
	
		/// Returns the localized URL of the extension plugin location.
		java.net.URL getLocalizedLocation();
	
		/// Locates 'path' relative in the extension's plugin location.
		java.net.URL find(System.String path);
	
		/// Returns the parameter registry
		IParameterRegistry getParameterRegistry();
	
		/// Creates an executable extension.
		IExtension createExecutableExtension();
	}

}
