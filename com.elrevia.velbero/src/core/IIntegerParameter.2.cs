using System;
using vjally.posix;
using System.Security;
using com.ms.vjcor;
using com.ms.vjsharp;
using com.ms.vjsharp.cor;
namespace com.elrevia.velbero.core
{
	using AutoBoxing = System.Object;
	using AutoUnboxing = System.Object;
	/**
	*  Integer parameter descriptor
	*/
	[JavaInterfaces("1;com/elrevia/velbero/core/IParameter;")]
	public interface IIntegerParameter:IParameter
	{
	
		/// Returns the integer parameter value
		long getValue();
	
		/// Assigns a value to an integer parameter
		void  setValue( long newValue);
	
		/// Returns the minimum value for a parameter
		long getMinValue();
	
		/// Returns the maximum value for a paramter
		long getMaxValue();
		/// <summary>
		/// Values and limits are long, so a setting beyond the int range fits. The copy is
		/// redeclared publicly for this subtype.
		/// </summary>
		System.Object MemberwiseClone();
	}

}
