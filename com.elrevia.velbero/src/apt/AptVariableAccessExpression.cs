/*
 * An access expression bound to the AptVariable it refers to, with a flag marking self variables.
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
	[JavaInterfaces("1;com/elrevia/velbero/apt/AptAccessExpression;")]
	public interface AptVariableAccessExpression:AptAccessExpression
	{
		AptVariable getVariable();
	
		bool isSelfVariable();
	}

}
