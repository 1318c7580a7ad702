/*
 * Represents the values of a decimal without any bounds or other state, so every instance behaves
 * alike. It is numeric and decimal, never empty and never full, with value type 12; each
 * arithmetic and comparison method, intersect, join and the min and max accessors return null, and
 * printBrief writes nothing.
 */
using System;

namespace com.elrevia.velbero.@internal.dataflow.values
{
	using AptType = com.elrevia.velbero.apt.AptType;
	using AptBooleanDomain = com.elrevia.velbero.dataflow.values.AptBooleanDomain;
	using AptDecimalDomain = com.elrevia.velbero.dataflow.values.AptDecimalDomain;
	using AptValueDomain = com.elrevia.velbero.dataflow.values.AptValueDomain;
	using JavaInterfaces = com.ms.vjsharp.cor.JavaInterfaces;
	using PrintStream = java.io.PrintStream;
	using System.Runtime.Remoting;
	using System.Runtime.CompilerServices;
	using System.Runtime.Remoting.Messaging;
	using System.Runtime.Remoting.Contexts;

	[JavaInterfaces("1;com/elrevia/velbero/dataflow/values/AptDecimalDomain;")]
	public class DecimalDomain : ValueDomain, AptDecimalDomain
	{
		public override bool isNumeric()
		{
			return true;
		}

		public override bool isDecimal()
		{
			return true;
		}

		public override AptDecimalDomain asDecimal()
		{
			return this;
		}

		public override bool isEmpty()
		{
			return false;
		}

		public override AptType frontEndType()
		{
			return com.elrevia.velbero.@internal.apt.AptTypeImpl.Decimal;
		}

		public override int getValueType()
		{
			return 12;
		}

		public virtual long[] getMaxValue()
		{
			return null;
		}

		public virtual long[] getMinValue()
		{
			return null;
		}

		public virtual AptDecimalDomain doADD(AptDecimalDomain domain)
		{
			return null;
		}

		public virtual AptDecimalDomain doDEC()
		{
			return null;
		}

		public virtual AptDecimalDomain doDIV(AptDecimalDomain domain)
		{
			return null;
		}

		public virtual AptBooleanDomain doEQ(AptDecimalDomain domain)
		{
			return null;
		}

		public virtual AptBooleanDomain doGE(AptDecimalDomain domain)
		{
			return null;
		}

		public virtual AptBooleanDomain doGT(AptDecimalDomain domain)
		{
			return null;
		}

		public virtual AptDecimalDomain doINC()
		{
			return null;
		}

		public virtual AptBooleanDomain doLE(AptDecimalDomain domain)
		{
			return null;
		}

		public virtual AptBooleanDomain doLT(AptDecimalDomain domain)
		{
			return null;
		}

		public virtual AptDecimalDomain doMOD(AptDecimalDomain domain)
		{
			return null;
		}

		public virtual AptDecimalDomain doMUL(AptDecimalDomain domain)
		{
			return null;
		}

		public virtual AptBooleanDomain doNE(AptDecimalDomain domain)
		{
			return null;
		}

		public virtual AptDecimalDomain doNEG()
		{
			return null;
		}

		public virtual AptDecimalDomain doSUB(AptDecimalDomain domain)
		{
			return null;
		}

		/// <summary>
		/// False for every argument, even this object, so no two decimal domains are ever judged
		/// equal.
		/// </summary>
		public override bool equals(AptValueDomain domain)
		{
			return false;
		}

		public override AptValueDomain intersect(AptValueDomain domain)
		{
			return null;
		}

		public override bool isFullDomain()
		{
			return false;
		}

		public override void printBrief(PrintStream @out)
		{
		}

		public override AptValueDomain join(AptValueDomain domain)
		{
			return null;
		}

		public static DecimalDomain getDefault()
		{
			return new DecimalDomain();
		}

		/// <summary>
		/// Returns a new stateless instance, just as getDefault does, so isEmpty on it returns
		/// false like on any DecimalDomain; EmptyDecimalDomain is the subclass whose isEmpty
		/// returns true.
		/// </summary>
		public static DecimalDomain getEmpty()
		{
			return new DecimalDomain();
		}
	}
}
