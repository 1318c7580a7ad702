/*
 * Represents a double value as a closed range from lowValue to highValue within plus or minus
 * Double.MAX_VALUE. build turns a one-point range into a DoubleConstant and otherwise keeps the
 * range, while getDefault spans the whole type range.
 */
using System;

namespace com.elrevia.velbero.@internal.dataflow.values
{
	using AptType = com.elrevia.velbero.apt.AptType;
	using AptFloatingPointDomain = com.elrevia.velbero.dataflow.values.AptFloatingPointDomain;
	using JavaFlags = com.ms.vjsharp.cor.JavaFlags;
	using Double = java.lang.Double;
	using System.Runtime.Remoting;
	using System.Runtime.CompilerServices;
	using System.Runtime.Remoting.Messaging;
	using System.Runtime.Remoting.Contexts;

	public class DoubleDomain : FloatingPointDomain
	{
		private double lowValue;

		private double highValue;

		public override double minTypeValue()
		{
			return -Double.MAX_VALUE;
		}

		public override double maxTypeValue()
		{
			return Double.MAX_VALUE;
		}

		public override double getLowValue()
		{
			return this.lowValue;
		}

		public override double getHighValue()
		{
			return this.highValue;
		}

		public override AptType frontEndType()
		{
			return com.elrevia.velbero.@internal.apt.AptTypeImpl.Double;
		}

		public override int getValueType()
		{
			return 11;
		}

		public static DoubleDomain getDefault()
		{
			return new DoubleDomain(-Double.MAX_VALUE, Double.MAX_VALUE);
		}

		/// <summary>
		/// Low above high encodes the empty range.
		/// </summary>
		public static DoubleDomain getEmpty()
		{
			return new DoubleDomain(Double.MAX_VALUE, Double.MIN_VALUE);
		}

		/// <summary>
		/// Returns a new full-range domain on each call.
		/// </summary>
		public override AptFloatingPointDomain selfDefault()
		{
			return getDefault();
		}

		public static AptFloatingPointDomain build(double lowValue, double highValue)
		{
			return build(0, lowValue, highValue);
		}

		public static AptFloatingPointDomain build(int mask, double lowValue, double highValue)
		{
			// Exact equality only: NaN never equals itself, so a NaN-to-NaN range stays a
			// DoubleDomain, while 0.0 and -0.0 compare equal and give a constant built from
			// lowValue.
			if (lowValue == highValue)
			{
				return new DoubleConstant(lowValue);
			}
			return new DoubleDomain(lowValue, highValue);
		}

		/// <summary>
		/// Stores the bounds as given, without the one-point check that build applies.
		/// </summary>
		[JavaFlags(4)]
		public DoubleDomain(double lowValue, double highValue)
		{
			this.lowValue = lowValue;
			this.highValue = highValue;
		}
	}
}
