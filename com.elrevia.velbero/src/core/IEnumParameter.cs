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
	*  Enumeration parameter descriptor
	*/
	[JavaInterfaces("1;com/elrevia/velbero/core/IParameter;")]
	public interface IEnumParameter:IParameter
	{
		/// Returns the enumeration value
		System.String getValue();
		/// Returns the index of the current enum value
		int getOrdinalValue();
		/// Returns the list of enumeration values
		System.String[] getEnumValues();
		/// Sets the enumeration parameter value by name
		bool setValue( System.String value);
		/// Sets the enumeration parameter value by index
		bool setValue( int index);
		/// <summary>
		/// Copy of this enum parameter. It is redeclared here because System.Object's
		/// MemberwiseClone is protected and copies only one level.
		/// </summary>
		System.Object MemberwiseClone();
	}

}
