/*
 * A property is treated as a variable declaration that also exposes its getter and setter as
 * AptMethod nodes.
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
	/* AptProperty application programming interface */
	[JavaInterfaces("1;com/elrevia/velbero/apt/AptVariable;")]
	public interface AptProperty:AptVariable
	{
		AptMethod getGetter();
	
		AptMethod getSetter();
	}

}
