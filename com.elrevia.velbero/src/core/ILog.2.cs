using System;
using vjally.posix;
using System.Security;
using com.ms.vjcor;
using com.ms.vjsharp;
using com.ms.vjsharp.cor;
using java.lang;
namespace com.elrevia.velbero.core
{
	using AutoBoxing = System.Object;
	using AutoUnboxing = System.Object;
	/**
	*  The messsage log interface is an interface to an object that logs messages during analysis.
	*/
	public interface ILog
	{
	
		bool isXML();
	
		/// <summary>
		/// Takes no argument and has no counterpart here, so once XML mode is set it cannot be
		/// cleared through this interface.
		/// </summary>
		void  setXML();
	
		void  addLogListener(ILogListener listener);
	
		void  removeLogListener(ILogListener listener);
	
		void  log(IMessage message);
	
		void  log(System.String message);
	
		void  log(System.String message, System.Object[] values);
	}

}
