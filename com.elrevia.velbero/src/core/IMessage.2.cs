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
	*  The log message interface is an interface to an object that is used to report
	* logging messages including exceptions.
	*/
	
	public interface IMessage
	{
	
		/// The data status value
		public const int DATA = 0;
		/// The information status value
		public const int INFO = 1;
		/// The debug status value
		public const int DEBUG = 2;
		/// The error status value
		public const int ERROR = 3;
	
		/// Returns the status of the message.
		int getStatus();
	
		/// Returns the text associaated with the log message.
		System.String getMessage();
	
		/// Returns the text associated with the log message
		System.String getMessage( bool isXML);
	
		/// Returns the exception if a thrown exception caused the log message
		Throwable getException();
	
		/// Returns an object that knows how to get the id of this message.
		System.Object getProperty( System.String id);
	
		/// Sets an object that knows how to get the id of this message.
		void  setProperty( System.String id,  System.Object value);
	}

}
