/*
 * A using statement: the acquired resources, returned as a single AptObject, and the body
 * statement that runs under them.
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
	public interface AptUsingStatement:AptStatement
	{
		AptObject getAcquiredResources();
	
		AptStatement getBody();
	}

}
