/*
 * An expression node with a single operand, which getOperand returns as another AptExpression.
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
	[JavaInterfaces("1;com/elrevia/velbero/apt/AptExpression;")]
	public interface AptUnaryExpression:AptExpression
	{
		AptExpression getOperand();
	}

}
