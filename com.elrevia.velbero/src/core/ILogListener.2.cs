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
	* The log listener is an interface that a class must implement in order to be notified 
	* when a message has been added to the log.
	*/
	public interface ILogListener
	{
		/// <summary>
		/// Receives every IMessage. Audit and metric messages arrive through this same type because
		/// both extend IMessage.
		/// </summary>
		void  receive(IMessage message);
	}

}
