/*
 * A 16-bit integral range with bounds low and high, known-zero bits zeroBits and known-one bits oneBits. It mirrors
 * the 8-bit range domain but uses int fields and 65535 as the type mask. build tightens the bounds
 * against the bit masks and returns a U2Constant whenever only one value remains.
 */
namespace com.elrevia.velbero.@internal.dataflow.values
{
	public class U2Domain : IntegralDomain
	{
		private const short valueMask = (short) -1;
		private int low;
		private int high;
		private int zeroBits;
		private int oneBits;
		public override int bitSize()
		{
			return 16;
		}
		
		public override long getHighValue()
		{
			return this.high;
		}
		
		public override long getLowValue()
		{
			return this.low;
		}
		
		public override long getOnesBitMask()
		{
			return this.oneBits;
		}
		
		public override long getZeroBitMask()
		{
			return this.zeroBits;
		}
		
		public override long maxTypeValue()
		{
			return 65535;
		}
		
		public override long minTypeValue()
		{
			return 0;
		}
		
		public override long typeValueMask()
		{
			return 65535;
		}
		
		public override com.elrevia.velbero.apt.AptType frontEndType()
		{
			return com.elrevia.velbero.@internal.apt.AptTypeImpl.UShort;
		}
		
		public override int getValueType()
		{
			return 4;
		}
		
		public static com.elrevia.velbero.@internal.dataflow.values.IntegralDomain build(int low, int high, int zeroBits, int oneBits)
		{
			// Bits outside IntegralDomain.valueMask(high) become known zero. The high bound is then
			// held to the bits not known zero, and the low bound to at least the known-one bits.
			zeroBits |= (int) com.elrevia.velbero.@internal.dataflow.values.IntegralDomain.valueMask(high) ^ -1;
			if (high > (zeroBits ^ -1))
			{
				high = zeroBits ^ -1;
			}
			if (low < oneBits)
			{
				low = oneBits;
			}
			// For example, zeroBits = -256 and oneBits = 255 give zeroBits | oneBits = -1, so every bit is known and the
			// result is U2Constant(255).
			if ((zeroBits | oneBits) == -1)
			{
				return new com.elrevia.velbero.@internal.dataflow.values.U2Constant(oneBits);
			}
			else if (low == high)
			{
				return new com.elrevia.velbero.@internal.dataflow.values.U2Constant(low);
			}
			return new com.elrevia.velbero.@internal.dataflow.values.U2Domain(low, high, zeroBits, oneBits);
		}
		
		public static com.elrevia.velbero.@internal.dataflow.values.U2Domain getEmpty()
		{
			// An empty range: the low bound 65535 lies above the high bound 0.
			return new com.elrevia.velbero.@internal.dataflow.values.U2Domain(65535, 0, 0, 0);
		}
		
		public static com.elrevia.velbero.@internal.dataflow.values.U2Domain getDefault()
		{
			// The full range 0–65535; zeroBits = -65536 marks every bit above the low sixteen as known
			// zero.
			return new com.elrevia.velbero.@internal.dataflow.values.U2Domain(0, 65535, -65536, 0);
		}
		
		public U2Domain(int low, int high, int zeroBits, int oneBits)
		{
			this.low = low;
			this.high = high;
			this.zeroBits = zeroBits;
			this.oneBits = oneBits;
		}
	}
}
