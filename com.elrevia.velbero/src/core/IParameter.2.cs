using System;
using vjally.posix;
using System.Security;
using com.ms.vjcor;
using com.ms.vjsharp;
using com.ms.vjsharp.cor;
using java.lang;
namespace com.elrevia.velbero.core
{
	using AutoBoxing = System.Object;
	using AutoUnboxing = System.Object;
	/**
	*  Parameter descriptor interface
	*/
	
	public interface IParameter
	{
	
		/// integer parameter
		public const int INTEGER = 0;
		/// boolean parameter
		public const int BOOLEAN = 1;
		/// string parameter
		public const int STRING = 2;
		/// real number paramerer
		public const int REAL = 3;
		/// enumeration
		public const int STRING_ENUM = 4;
		/// list parameter
		public const int LIST = 5;
	
		/// returns the type of the parameter
		int getType();
	
		/// returns the parameter id
		System.String getId();
	
		/// returns the friendly name of the parameter
		System.String getName();
	
		/// Sets a parameter value using a default type converter
		bool setValue( System.String value);
		/// <summary>
		/// Copy of this parameter. Each subtype redeclares this member so that every interface
		/// keeps a public copy, since System.Object's own version is protected and shallow.
		/// </summary>
		System.Object MemberwiseClone();
	}

}
