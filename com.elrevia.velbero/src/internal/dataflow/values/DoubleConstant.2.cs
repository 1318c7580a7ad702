/*
 * Represents a single double value as a floating-point domain whose low and high bounds are both
 * that value. The mayBe queries defer to the matching contains queries, and selfDefault hands back
 * the full range from DoubleDomain.
 */
using System;

namespace com.elrevia.velbero.@internal.dataflow.values
{
	using AptType = com.elrevia.velbero.apt.AptType;
	using AptFloatingPointDomain = com.elrevia.velbero.dataflow.values.AptFloatingPointDomain;
	using JavaInterfaces = com.ms.vjsharp.cor.JavaInterfaces;
	using Double = java.lang.Double;
	using System.Runtime.Remoting;
	using System.Runtime.CompilerServices;
	using System.Runtime.Remoting.Messaging;
	using System.Runtime.Remoting.Contexts;

	/// <summary>
	/// One known double. NaN and the infinities are reported from the value itself, and the state
	/// mask is always 0.
	/// </summary>
	[JavaInterfaces("1;com/elrevia/velbero/dataflow/values/AptFloatingPointDomain;")]
	public class DoubleConstant : FloatingPointDomain, AptFloatingPointDomain
	{
		private double value;

		public override bool isConstant()
		{
			return true;
		}

		public override AptType frontEndType()
		{
			return com.elrevia.velbero.@internal.apt.AptTypeImpl.Double;
		}

		public override int getValueType()
		{
			// Value-type code 11, the same code DoubleDomain.getValueType returns, so a double
			// constant and a double range report one type.
			return 11;
		}

		public override bool containsNaN()
		{
			// NaN is tested with IsNaN, because NaN == NaN is false.
			return double.IsNaN(this.value);
		}

		public override bool containsNegativeInfinity()
		{
			return this.value == Double.NEGATIVE_INFINITY;
		}

		public override bool containsPositiveInfinity()
		{
			return this.value == Double.POSITIVE_INFINITY;
		}

		public override bool containsZero()
		{
			// Negative zero also compares equal to 0.0 here.
			return this.value == 0.0;
		}

		public override double getHighValue()
		{
			return this.value;
		}

		public override double getLowValue()
		{
			return this.value;
		}

		public override int getStateMask()
		{
			return 0;
		}

		public override double maxTypeValue()
		{
			// The type bounds run from -Double.MAX_VALUE to Double.MAX_VALUE, as in DoubleDomain,
			// so the infinities lie outside them and are answered by the contains queries.
			return Double.MAX_VALUE;
		}

		public override bool mayBeNaN()
		{
			// For a constant, may-be and contains agree, since the one value either is NaN or is
			// not.
			return this.containsNaN();
		}

		public override bool mayBeNegativeInfinity()
		{
			return this.containsNegativeInfinity();
		}

		public override bool mayBePositiveInfinity()
		{
			return this.containsPositiveInfinity();
		}

		public override double minTypeValue()
		{
			return -Double.MAX_VALUE;
		}

		public override AptFloatingPointDomain selfDefault()
		{
			// Gives up the constant and returns the whole double range from
			// DoubleDomain.getDefault rather than an empty domain.
			return DoubleDomain.getDefault();
		}

		public DoubleConstant(double value)
		{
			this.value = value;
		}
	}
}
