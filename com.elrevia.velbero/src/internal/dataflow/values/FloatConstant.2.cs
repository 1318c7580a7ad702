/*
 * Represents one known float as a floating-point domain: low and high bounds both return the value
 * widened to double, and each mayBe test shown returns its contains counterpart, since a constant
 * holds a single value. The type range is plus or minus Float.MAX_VALUE, the value type is 10, and
 * selfDefault gives the full FloatDomain.
 */
namespace com.elrevia.velbero.@internal.dataflow.values
{
	using AptType = com.elrevia.velbero.apt.AptType;
	using AptFloatingPointDomain = com.elrevia.velbero.dataflow.values.AptFloatingPointDomain;
	using JavaInterfaces = com.ms.vjsharp.cor.JavaInterfaces;
	using Float = java.lang.Float;
	using System.Runtime.Remoting;
	using System.Runtime.CompilerServices;
	using System.Runtime.Remoting.Messaging;
	using System.Runtime.Remoting.Contexts;

	[JavaInterfaces("1;com/elrevia/velbero/dataflow/values/AptFloatingPointDomain;")]
	public class FloatConstant : FloatingPointDomain, AptFloatingPointDomain
	{
		private float value;

		public override bool isConstant()
		{
			return true;
		}

		public override AptType frontEndType()
		{
			return com.elrevia.velbero.@internal.apt.AptTypeImpl.Float;
		}

		public override int getValueType()
		{
			return 10;
		}

		/// <summary>
		/// float.IsNaN is needed because NaN compares unequal to everything, itself included.
		/// </summary>
		public override bool containsNaN()
		{
			return float.IsNaN(this.value);
		}

		public override bool containsNegativeInfinity()
		{
			return this.value == Float.NEGATIVE_INFINITY;
		}

		public override bool containsPositiveInfinity()
		{
			return this.value == Float.POSITIVE_INFINITY;
		}

		/// <summary>
		/// Also true for -0.0, which compares equal to 0.0.
		/// </summary>
		public override bool containsZero()
		{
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
			return Float.MAX_VALUE;
		}

		public override bool mayBeNaN()
		{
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
			return -Float.MAX_VALUE;
		}

		public override AptFloatingPointDomain selfDefault()
		{
			return FloatDomain.getDefault();
		}

		public FloatConstant(float value)
		{
			this.value = value;
		}
	}
}
