/*
 * A property access is both a variable access and a method call, so code handling either of those
 * sees it; getProperty returns the property itself.
 */
using System;
using vjally.posix;
using System.Security;
using com.ms.vjcor;
using com.ms.vjsharp;
using com.ms.vjsharp.cor;
namespace com.elrevia.velbero.apt
{
	using AutoBoxing = System.Object;
	using AutoUnboxing = System.Object;
	[JavaInterfaces("2;com/elrevia/velbero/apt/AptVariableAccessExpression;com/elrevia/velbero/apt/AptMethodCallExpression;")]
	public interface AptPropertyAccessExpression:AptVariableAccessExpression,AptMethodCallExpression
	{
		AptProperty getProperty();
	}

}
