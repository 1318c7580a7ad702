/*
 * A parameter that is also a parameter registry, so a list value holds nested parameters managed
 * through the registry methods.
 */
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
	[JavaInterfaces("2;com/elrevia/velbero/core/IParameter;com/elrevia/velbero/core/IParameterRegistry;")]
	public interface IListParameter:IParameter,IParameterRegistry
	{
		System.Object MemberwiseClone();
	}

}
