/*
 * Represents a single 8-bit signed value as an integral domain whose bounds both equal it and
 * whose bit masks are derived from its bits. The type limits come from Java's byte limits and are
 * set in the static constructor before any use.
 */
using System;



using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.@internal.apt;
namespace com.elrevia.velbero.@internal.dataflow.values
{
	public class I1Constant : IntegralConstant
	{
		public static long MIN_VALUE;
		public static long MAX_VALUE;

		private sbyte value;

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
		/// Every bit that is clear in the value is a known zero, e.g. 5 gives ~5 = -6, with all
		/// upper bits set.
		/// </summary>
		public override long getZeroBitMask()
		{
			// s = zero bit mask:  0101 0010  > v ^ -1
			return (this.value) ^ (- 1);
		}

		/// <summary>
		/// Known ones are only the value's low eight bits, so -1 gives 255.
		/// </summary>
		public override long getOnesBitMask()
		{
			// ones = 0000 1101  > v && 255
			return (this.value & 0xFF);
		}

		public override long minTypeValue()
		{
			return I1Constant.MIN_VALUE;
		}

		public override long maxTypeValue()
		{
			return I1Constant.MAX_VALUE;
		}

		public override long typeValueMask()
		{
			return (long) 0xFF;
		}

		public override int bitSize()
		{
			return 8;
		}

		public override AptType frontEndType()
		{
			return AptTypeImpl.Byte;
		}

		public override int getValueType()
		{
			return (int) IntegralTypeConstants.INT8;
		}

		public I1Constant(sbyte value)
		{
			this.value = value;
		}

		public virtual sbyte getValue()
		{
			return this.value;
		}
		static I1Constant()
		{
			MIN_VALUE = java.lang.Byte.MIN_VALUE;
			MAX_VALUE = java.lang.Byte.MAX_VALUE;
		}
	}
}
