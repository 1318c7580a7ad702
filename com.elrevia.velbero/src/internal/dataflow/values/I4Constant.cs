/*
 * Represents a single 32-bit signed value as an integral domain whose bounds both equal it and
 * whose bit masks come from its bits. The limits are Java's int limits, set in the static
 * constructor.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.@internal.apt;
namespace com.elrevia.velbero.@internal.dataflow.values
{
	public class I4Constant : IntegralConstant
	{
		public static long MIN_VALUE;
		public static long MAX_VALUE;

		private int value;

		// AptIntegralDomain
		public override long getLowValue()
		{
			return this.value;
		}

		public override long getHighValue()
		{
			return this.value;
		}

		/// <summary>
		/// Every bit that is clear in the value is a known zero, e.g. 5 gives -6 with all upper
		/// bits set.
		/// </summary>
		public override long getZeroBitMask()
		{
			// s = zero bit mask:  0101 0010  > v ^ -1
			return (this.value) ^ (- 1);
		}

		/// <summary>
		/// The value is sign-extended into the long, so a negative value reports its upper 32 bits
		/// as known ones.
		/// </summary>
		public override long getOnesBitMask()
		{
			return (this.value);
		}

		public override long minTypeValue()
		{
			return I4Constant.MIN_VALUE;
		}

		public override long maxTypeValue()
		{
			return I4Constant.MAX_VALUE;
		}

		public override long typeValueMask()
		{
			// The result is 4294967295, the thirty-two value bits.
			return (long) 0xFFFFFFFF;
		}

		public override int bitSize()
		{
			return 32;
		}

		public override AptType frontEndType()
		{
			return AptTypeImpl.Int;
		}

		public override int getValueType()
		{
			return (int) IntegralTypeConstants.INT32;
		}

		public I4Constant(int value)
		{
			this.value = value;
		}

		public virtual int getValue()
		{
			return this.value;
		}
		static I4Constant()
		{
			MIN_VALUE = java.lang.Integer.MIN_VALUE;
			MAX_VALUE = java.lang.Integer.MAX_VALUE;
		}
	}
}
