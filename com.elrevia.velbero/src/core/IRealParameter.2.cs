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
	*  Real parameter descriptor
	*/
	[JavaInterfaces("1;com/elrevia/velbero/core/IParameter;")]
	public interface IRealParameter:IParameter
	{
	
		/// Returns the real parameter value
		double getValue();
	
		/// Assigns a value to a real parameter
		void  setValue( double newValue);
	
		/// Returns the minimum value for a parameter
		double getMinValue();
	
		/// Returns the maximum value for a paramter
		double getMaxValue();
		/// <summary>
		/// Values and limits are double. The copy is redeclared publicly because the System.Object
		/// version is protected.
		/// </summary>
		System.Object MemberwiseClone();
	}

}
