/*
 * Holds a real-valued setting as a boxed double plus lower and upper limits, all read from text
 * through parseValue when constructed. Missing limits stay at negative and positive infinity, so
 * an unbounded setting needs no special case. Reading, copying, cloning and comparing all work on
 * the boxed value.
 */
using System;
namespace com.elrevia.velbero.@internal.core
{
	
	using com.ms.vjsharp.cor;
	
	[JavaInterfaces("1;com/elrevia/velbero/core/IRealParameter;")]
	public partial class RealParameter : Parameter, com.elrevia.velbero.core.IRealParameter
	{
		private java.lang.Double value;
		private double minValue = System.Double.NegativeInfinity;
		private double maxValue = System.Double.PositiveInfinity;
		
		[JavaThrownExceptions("1;java/lang/IllegalArgumentException;")]
		public RealParameter(System.String name, System.String desc, System.String value, System.String minValue, System.String maxValue, System.String languages)
			: base(name, desc, languages, null)
		{
			this.value = new java.lang.Double(parseValue(value));
			// A null or empty limit string keeps the infinite default, so passing "" for both
			// limits gives an unbounded range.
			if (minValue != null && minValue != "")
			{
				this.minValue = parseValue(minValue);
			}
			if (maxValue != null && maxValue != "")
			{
				this.maxValue = parseValue(maxValue);
			}
		}
		
		/// <summary>
		/// Same parsing as the constructor above, but the base is built without a languages
		/// argument.
		/// </summary>
		[JavaThrownExceptions("1;java/lang/IllegalArgumentException;")]
		public RealParameter(System.String name, System.String desc, System.String value, System.String minValue, System.String maxValue)
			: base(name, desc)
		{

			this.value = new java.lang.Double(parseValue(value));
			if (minValue != null && minValue != "")
			{
				this.minValue = parseValue(minValue);
			}
			if (maxValue != null && maxValue != "")
			{
				this.maxValue = parseValue(maxValue);
			}
		}
		
		public override int getType()
		{
			return 3;
		}
		
		public virtual double getValue()
		{
			return (double) value.doubleValue();
		}
		
		public virtual void  setValue(double newValue)
		{
			value = new java.lang.Double(newValue);
		}
		
		public override System.String ToString()
		{
			return value.ToString();
		}
		
		public virtual double getMinValue()
		{
			return minValue;
		}
		
		public virtual double getMaxValue()
		{
			return maxValue;
		}
		
		[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public override System.Object MemberwiseClone()
		{
			RealParameter param = (RealParameter) base.MemberwiseClone();
			// java.lang.Double is immutable, so the clone can share the reference; a later
			// setValue on either object replaces only its own field.
			param.value = value;
			return param;
		}
		
		public override bool Equals(System.Object arg0)
		{
			// The cast runs only after base equality holds, and Double.equals treats NaN as equal
			// to NaN but 0.0 as unequal to -0.0.
			return base.Equals(arg0) && ((RealParameter) arg0).value.Equals(value);
		}
		
		public override System.String getStringValue()
		{
			return value.ToString();
		}
		
		public override void  assign(com.elrevia.velbero.core.IParameter parameter)
		{
			// Copies through the source's text form, passing it to the string overload of setValue
			// rather than reading a double.
			setValue(parameter.getStringValue());
		}
	}
}
