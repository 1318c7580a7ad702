/*
 * Represents a single 64-bit signed value as an integral domain whose bounds both equal it and
 * whose bit masks come from its bits. The limits are Java's long limits, set in the static
 * constructor.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.@internal.apt;
namespace com.elrevia.velbero.@internal.dataflow.values
{
	public class I8Constant : IntegralConstant
	{
		public static long MIN_VALUE;
		public static long MAX_VALUE;

		private long value;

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
		/// Every bit that is clear in the value is a known zero, e.g. 5 gives -6.
		/// </summary>
		public override long getZeroBitMask()
		{
			// s = zero bit mask:  0101 0010  > v ^ -1
			return (this.value) ^ (- 1);
		}

		/// <summary>
		/// The value fills the whole long, so no widening or masking is needed.
		/// </summary>
		public override long getOnesBitMask()
		{
			return (this.value);
		}

		public override long minTypeValue()
		{
			return I8Constant.MIN_VALUE;
		}

		public override long maxTypeValue()
		{
			return I8Constant.MAX_VALUE;
		}

		public override long typeValueMask()
		{
			// All 64 bits are value bits, so the mask is -1.
			return (long) - 1;
		}

		public override int bitSize()
		{
			return 64;
		}

		public override AptType frontEndType()
		{
			return AptTypeImpl.Long;
		}

		public override int getValueType()
		{
			return (int) IntegralTypeConstants.INT64;
		}

		public I8Constant(long value)
		{
			this.value = value;
		}

		public virtual long getValue()
		{
			return this.value;
		}
		static I8Constant()
		{
			MIN_VALUE = java.lang.Long.MIN_VALUE;
			MAX_VALUE = java.lang.Long.MAX_VALUE;
		}
	}
}
