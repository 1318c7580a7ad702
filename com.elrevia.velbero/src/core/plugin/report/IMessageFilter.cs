using System;
using vjally.posix;
using System.Security;
using com.ms.vjcor;
using com.ms.vjsharp;
using com.ms.vjsharp.cor;
namespace com.elrevia.velbero.core.plugin.report
{
	using IParameterRegistry = com.elrevia.velbero.core.IParameterRegistry;
	using IExtension = com.elrevia.velbero.core.IExtension;
	using AutoBoxing = System.Object;
	using AutoUnboxing = System.Object;
	/**
	* The message filter interface defines a message filter plugin type.  Messages filters accept
	* as input a message list and build a new message list whose contents could be either
	* manipulated or homogenised in some way that is useful.
	*/
	[JavaInterfaces("1;com/elrevia/velbero/core/IExtension;")]
	public interface IMessageFilter:IExtension
	{
	
		/// Returns the name of the filter.
		System.String name();
	
		/// Returns the description of the filter.
		System.String description();
	
		/// Returns the internal id's of the analyzers that the filter requires to execute.
		System.String[] analyzersRequired();
	
		/// Applies the message filter to a list of messages and returns the result.
		MessageList apply(MessageList list);
		
		/// Returns the parameter registry
		IParameterRegistry getParameterRegistry();
	}

}
