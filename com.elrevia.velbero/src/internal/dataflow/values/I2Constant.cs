/*
 * Represents a single 16-bit signed value as an integral domain whose bounds both equal it and
 * whose bit masks come from its bits. The limits are Java's short limits, set in the static
 * constructor.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.@internal.apt;
namespace com.elrevia.velbero.@internal.dataflow.values
{
	public class I2Constant : IntegralConstant
	{
		public static long MIN_VALUE;
		public static long MAX_VALUE;

		private short value;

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
		/// The value is sign-extended into the long, so -1 reports all 64 bits as known ones.
		/// </summary>
		public override long getOnesBitMask()
		{
			return (this.value);
		}

		public override long minTypeValue()
		{
			return I2Constant.MIN_VALUE;
		}

		public override long maxTypeValue()
		{
			return I2Constant.MAX_VALUE;
		}

		public override long typeValueMask()
		{
			// The result is 65535, the sixteen value bits.
			return (long) 0xFFFF;
		}

		public override int bitSize()
		{
			return 16;
		}

		public override AptType frontEndType()
		{
			return AptTypeImpl.Short;
		}

		public override int getValueType()
		{
			return (int) IntegralTypeConstants.INT16;
		}

		public I2Constant(short value)
		{
			this.value = value;
		}

		public virtual short getValue()
		{
			return this.value;
		}
		static I2Constant()
		{
			MIN_VALUE = java.lang.Short.MIN_VALUE;
			MAX_VALUE = java.lang.Short.MAX_VALUE;
		}
	}
}
