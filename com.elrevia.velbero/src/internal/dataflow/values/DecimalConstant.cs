/*
 * Decimal constant that reports itself as numeric, decimal and never empty, with front-end type
 * Decimal and value type 12. Every arithmetic and comparison operation returns null, whatever the
 * operand is. intersect, join and the min and max accessors also return null. So a caller that
 * combines this domain with anything gets null back rather than a domain. equalsValue is always
 * false and printBrief gives an empty string.
 */
namespace com.elrevia.velbero.@internal.dataflow.values
{
	using System;
	using AptBooleanDomain = com.elrevia.velbero.dataflow.values.AptBooleanDomain;
	using AptDecimalDomain = com.elrevia.velbero.dataflow.values.AptDecimalDomain;
	using AptFloatingPointDomain = com.elrevia.velbero.dataflow.values.AptFloatingPointDomain;
	using AptType = com.elrevia.velbero.apt.AptType;
	using AptTypeImpl = com.elrevia.velbero.@internal.apt.AptTypeImpl;
	using AptValueDomain = com.elrevia.velbero.dataflow.values.AptValueDomain;
	using JavaInterfaces = com.ms.vjsharp.cor.JavaInterfaces;
	
	[JavaInterfaces("1;com/elrevia/velbero/dataflow/values/AptDecimalDomain;")]
	public class DecimalConstant : ConstantValue, AptDecimalDomain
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
		override public bool isEmpty()
		{
			return false;
		}
		/// <summary>
		/// Returns null even when the operand is another constant, so no value is folded.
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
		/// Comparisons also return null rather than a BooleanDomain, so no branch outcome is
		/// derived from them.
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
		/// Always false, even when compared with this same instance, so no two decimal constants
		/// ever match through this method.
		/// </summary>
		override public bool equalsValue(com.elrevia.velbero.dataflow.values.AptValueDomain domain)
		{
			return false;
		}
		/// <summary>
		/// Intersection and join both give null rather than either operand.
		/// </summary>
		override public com.elrevia.velbero.dataflow.values.AptValueDomain intersect(com.elrevia.velbero.dataflow.values.AptValueDomain domain)
		{
			return null;
		}
		/// <summary>
		/// Never reported as the full domain.
		/// </summary>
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
		/// Both bounds return null rather than an array.
		/// </summary>
		virtual public long[] getMinValue()
		{
			return null;
		}
		virtual public long[] getMaxValue()
		{
			return null;
		}
		override public AptType frontEndType()
		{
			return AptTypeImpl.Decimal;
		}
		/// <summary>
		/// Shares value type 12 with DecimalDomain.
		/// </summary>
		override public int getValueType()
		{
			return 12;
		}
	}
}
