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
	*  Boolean parameter descriptor
	*/
	[JavaInterfaces("1;com/elrevia/velbero/core/IParameter;")]
	public interface IBooleanParameter:IParameter
	{
		/// Returns the boolean value
		bool getValue();
		/// Sets the boolean value
		void  setValue( bool value);
		/// <summary>
		/// Public copy of this parameter. The System.Object version of this member is protected and
		/// shallow, so it is redeclared here.
		/// </summary>
		System.Object MemberwiseClone();
	}

}
