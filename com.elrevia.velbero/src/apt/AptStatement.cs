/*
 * The base for statement nodes. It adds the labels attached to a statement and an unsafe flag to
 * the common node queries.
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
	public interface AptStatement:AptObject
	{
		AptLabel[] getLabels();
	
		bool isUnsafe();
	}

}
