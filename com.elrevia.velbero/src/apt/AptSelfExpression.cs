/*
 * A self-reference node that reports the class it refers to and a base expression. It extends
 * AptObject directly, not AptExpression.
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
	[JavaInterfaces("1;com/elrevia/velbero/apt/AptObject;")]
	public interface AptSelfExpression:AptObject
	{
		AptClass getReferencedClass();
	
		AptExpression getBase();
	}

}
