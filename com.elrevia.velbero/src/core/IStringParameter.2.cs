/*
 * A string-valued parameter. Values are read through getValue here and written through
 * setValue(String), which it inherits from IParameter.
 */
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
	*  String parameter descriptor
	*/
	[JavaInterfaces("1;com/elrevia/velbero/core/IParameter;")]
	public interface IStringParameter:IParameter
	{
		/// Returns the value of this parameter
		System.String getValue();
		System.Object MemberwiseClone();
	}

}
