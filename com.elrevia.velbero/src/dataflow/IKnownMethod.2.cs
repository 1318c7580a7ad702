using System;
using vjally.posix;
using System.Security;
using com.ms.vjcor;
using com.ms.vjsharp;
using com.ms.vjsharp.cor;
namespace com.elrevia.velbero.dataflow
{
	using AptValueDomain = com.elrevia.velbero.dataflow.values.AptValueDomain;
	using AutoBoxing = System.Object;
	using AutoUnboxing = System.Object;
	/**
	* Dataflow analysis has some limitations.  These limitations can be overruled by using
	* IKnownMethod.  It is now possible to describe the behaviour of a yet unknown method:
	* E.g if a method is implemented in native code the initial value of the return value
	* can be modified as to avoid a "Running *** with potentially unknown node _BOTTOM_"
	* error message.
	*
	* IKnownMethod is highly experimental, the name may be subject to change...
	*/
	public interface IKnownMethod
	{
		/// <summary>
		/// Describes a method whose body is not analysed, so that dataflow of its callers can
		/// continue.
		/// </summary>
		bool hasSideEffect();
	
		/// <summary>
		/// Supplies a return value domain in place of an unknown one.
		/// </summary>
		AptValueDomain getReturnValue();
	
		/// <summary>
		/// arg is a parameter position of the described method.
		/// </summary>
		AptValueDomain getParameterValue( int arg);
	}

}
