/*
 * A type node answering classification questions: built-in, boolean, signed or unsigned integer,
 * real, decimal, class, struct, array, enum, delegate, package or bad. It also tests derivation
 * and assignability against another AptType, and an array type reports its dimension count and
 * element type.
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
	public interface AptType:AptObject
	{
		int getNumberOfArrayDimensions();
	
		bool isBuitlinType();
		bool isBooleanType();
	
		bool isIntegerType();
		bool isSignedIntegerType();
		bool isUnsignedIntegerType();
	
		bool isRealType();
		bool isDecimalType();
	
		bool isInterface();
	
		bool isClass();
	
		bool isStruct();
	
		bool isArray();
	
		bool isString();
		bool isRoot();
	
		bool isEnum();
	
		bool isEvent();
	
		bool isDelegate();
	
		bool isPackage();
	
		bool isBad();
	
		System.String getTypeName();
	
		bool isDerivedFrom( AptType type);
	
		bool isAssignableTo( AptType type);
	
		AptType getElementType();
	
		AptDeclaration getReferencedDeclaration();
	
		AptClass getReferencedClass();
	}

}
