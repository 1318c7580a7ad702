/*
 * One view over locals, formal parameters, fields and properties, with predicates to tell them
 * apart. It also gives the declared type, initial value and parameter index, flags for whether the
 * value is used or set, and the access expressions that reference it.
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
	public interface AptVariable:AptDeclaration
	{
		bool isLocalVariable();
	
		bool isFormalParameter();
	
		bool isObjectField();
	
		bool isProperty();
	
		AptExpression getInitValue();
	
		AptExpression getInitializer();
	
		int getParameterIndex();
	
		AptType getType();
	
		bool isValueUsed();
	
		bool isValueSet();
	
		AptVariableAccessExpression[] getReferences();
	
		bool hasDisjointLiveArea();
	}

}
