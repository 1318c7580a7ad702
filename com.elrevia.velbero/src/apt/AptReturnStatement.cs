/*
 * A return statement node; getReturnExpression returns the returned value as an AptExpression.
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
	[JavaInterfaces("1;com/elrevia/velbero/apt/AptStatement;")]
	public interface AptReturnStatement:AptStatement
	{
		AptExpression getReturnExpression();
	}

}
