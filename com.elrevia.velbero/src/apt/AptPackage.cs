/*
 * A package declaration that lists its member declarations and classes. It can also look one up by
 * its string name through findMember or findClass.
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
	[JavaInterfaces("1;com/elrevia/velbero/apt/AptDeclaration;")]
	public interface AptPackage:AptDeclaration
	{
		bool isDefaultPackage();
	
		AptDeclaration[] getMembers();
	
		AptDeclaration findMember( String name);
	
		AptClass[] getClasses();
	
		AptClass findClass( String name);
	}

}
