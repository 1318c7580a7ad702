/*
 * A synchronized statement: the expression whose lock is involved and the body statement governed
 * by it.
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
	public interface AptSynchronizedStatement:AptStatement
	{
		AptExpression getExpression();
	
		AptStatement getBody();
	}

}
