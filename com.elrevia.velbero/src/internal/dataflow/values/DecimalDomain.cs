/*
 * Decimal domain with no stored state. It reports itself numeric, decimal and never empty, with
 * front-end type Decimal and value type 12. Every arithmetic operation, comparison, intersect and
 * join returns null, and so do the min and max bound accessors. equalsValue is always false and
 * printBrief returns an empty string. getDefault and getEmpty hand back identical fresh instances.
 */
namespace com.elrevia.velbero.@internal.dataflow.values
{
	using System;
	using AptBooleanDomain = com.elrevia.velbero.dataflow.values.AptBooleanDomain;
	using AptDecimalDomain = com.elrevia.velbero.dataflow.values.AptDecimalDomain;
	using AptType = com.elrevia.velbero.apt.AptType;
	using AptTypeImpl = com.elrevia.velbero.@internal.apt.AptTypeImpl;
	using AptValueDomain = com.elrevia.velbero.dataflow.values.AptValueDomain;
	using JavaInterfaces = com.ms.vjsharp.cor.JavaInterfaces;
	
	[JavaInterfaces("1;com/elrevia/velbero/dataflow/values/AptDecimalDomain;")]
	public class DecimalDomain : ValueDomain, AptDecimalDomain
	{
		override public bool isNumeric()
		{
			return true;
		}
		override public bool isDecimal()
		{
			return true;
		}
		override public AptDecimalDomain asDecimal()
		{
			return this;
		}
		/// <summary>
		/// False for every instance, including the one from getEmpty. EmptyDecimalDomain overrides
		/// this to return true.
		/// </summary>
		override public bool isEmpty()
		{
			return false;
		}
		override public AptType frontEndType()
		{
			return AptTypeImpl.Decimal;
		}
		override public int getValueType()
		{
			return 12;
		}
		virtual public long[] getMaxValue()
		{
			return null;
		}
		virtual public long[] getMinValue()
		{
			return null;
		}
		/// <summary>
		/// Returns null for any operand, so an expression using a decimal domain produces no
		/// domain.
		/// </summary>
		virtual public AptDecimalDomain doADD(AptDecimalDomain domain)
		{
			return null;
		}
		virtual public AptDecimalDomain doDEC()
		{
			return null;
		}
		virtual public AptDecimalDomain doDIV(AptDecimalDomain domain)
		{
			return null;
		}
		/// <summary>
		/// Comparisons return null instead of a boolean domain, so decimal conditions are never
		/// narrowed.
		/// </summary>
		virtual public AptBooleanDomain doEQ(AptDecimalDomain domain)
		{
			return null;
		}
		virtual public AptBooleanDomain doGE(AptDecimalDomain domain)
		{
			return null;
		}
		virtual public AptBooleanDomain doGT(AptDecimalDomain domain)
		{
			return null;
		}
		virtual public AptDecimalDomain doINC()
		{
			return null;
		}
		virtual public AptBooleanDomain doLE(AptDecimalDomain domain)
		{
			return null;
		}
		virtual public AptBooleanDomain doLT(AptDecimalDomain domain)
		{
			return null;
		}
		virtual public AptDecimalDomain doMOD(AptDecimalDomain domain)
		{
			return null;
		}
		virtual public AptDecimalDomain doMUL(AptDecimalDomain domain)
		{
			return null;
		}
		virtual public AptBooleanDomain doNE(AptDecimalDomain domain)
		{
			return null;
		}
		virtual public AptDecimalDomain doNEG()
		{
			return null;
		}
		virtual public AptDecimalDomain doSUB(AptDecimalDomain domain)
		{
			return null;
		}
		/// <summary>
		/// Always false, even against itself, so no two instances ever match through this method.
		/// </summary>
		override public bool equalsValue(com.elrevia.velbero.dataflow.values.AptValueDomain domain)
		{
			return false;
		}
		/// <summary>
		/// Returns null, not this or the argument.
		/// </summary>
		override public com.elrevia.velbero.dataflow.values.AptValueDomain intersect(com.elrevia.velbero.dataflow.values.AptValueDomain domain)
		{
			return null;
		}
		override public bool isFullDomain()
		{
			return false;
		}
		override public System.String printBrief(int language)
		{
			return "";
		}
		override public com.elrevia.velbero.dataflow.values.AptValueDomain join(com.elrevia.velbero.dataflow.values.AptValueDomain domain)
		{
			return null;
		}
		/// <summary>
		/// Builds the same object as getEmpty, so the two can't be told apart through any method
		/// here.
		/// </summary>
		public static DecimalDomain getDefault()
		{
			return new DecimalDomain();
		}
		/// <summary>
		/// Its isEmpty still returns false. Only EmptyDecimalDomain answers true.
		/// </summary>
		public static DecimalDomain getEmpty()
		{
			return new DecimalDomain();
		}
	}
}
