/*
 * Extends the method-call view of an expression with creation details: the class instantiated, the
 * declaration created, the constructor used and any class body.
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
	[JavaInterfaces("1;com/elrevia/velbero/apt/AptMethodCallExpression;")]
	public interface AptObjectCreationExpression:AptMethodCallExpression
	{
		AptClass getObjectClass();
	
		AptDeclaration getCreatedDeclaration();
	
		AptClass getClassBody();
	
		AptMethod getConstructor();
	}

}
