/*
 * An 8-bit integral range bounded by low and high, where zeroBits holds bits known to be zero and oneBits holds bits
 * known to be one, as returned by getZeroBitMask and getOnesBitMask. build normalises a candidate
 * from these four values and collapses it to a U1Constant when only one value remains.
 */
namespace com.elrevia.velbero.@internal.dataflow.values
{
	public class U1Domain : IntegralDomain
	{
		private const sbyte valueMask = (sbyte) -1;
		private short low;
		private short high;
		private short zeroBits;
		private short oneBits;
		public override int bitSize()
		{
			return 8;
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
			return 255;
		}
		
		public override long minTypeValue()
		{
			return 0;
		}
		
		public override long typeValueMask()
		{
			return 255;
		}
		
		public override com.elrevia.velbero.apt.AptType frontEndType()
		{
			return com.elrevia.velbero.@internal.apt.AptTypeImpl.UByte;
		}
		
		public override int getValueType()
		{
			return 2;
		}
		
		public static com.elrevia.velbero.@internal.dataflow.values.IntegralDomain build(short low, short high, short zeroBits, short oneBits)
		{
			// Marks as known zero every bit outside IntegralDomain.valueMask(high). No value is above
			// the bits not known zero, nor below the known-one bits, so the bounds are held to them.
			zeroBits |= (short) ((int) com.elrevia.velbero.@internal.dataflow.values.IntegralDomain.valueMask(high) ^ -1);
			if (high > (zeroBits ^ -1))
			{
				high = (short) (zeroBits ^ -1);
			}
			if (low < oneBits)
			{
				low = oneBits;
			}
			// When every bit is known, the value is oneBits. For example, zeroBits = -4 and oneBits = 3 give zeroBits | oneBits =
			// -1, so the result is U1Constant(3).
			if ((zeroBits | oneBits) == -1)
			{
				return new com.elrevia.velbero.@internal.dataflow.values.U1Constant(oneBits);
			}
			else if (low == high)
			{
				// Equal bounds also leave a single value.
				return new com.elrevia.velbero.@internal.dataflow.values.U1Constant(low);
			}
			return new com.elrevia.velbero.@internal.dataflow.values.U1Domain(low, high, zeroBits, oneBits);
		}
		
		public static com.elrevia.velbero.@internal.dataflow.values.U1Domain getEmpty()
		{
			// An empty range: the low bound 255 lies above the high bound 0.
			return new com.elrevia.velbero.@internal.dataflow.values.U1Domain((short) 255, (short) 0, (short) 0, (short) 0);
		}
		
		public static com.elrevia.velbero.@internal.dataflow.values.U1Domain getDefault()
		{
			// The full range 0–255; zeroBits = -256 marks every bit above the low eight as known zero.
			return new com.elrevia.velbero.@internal.dataflow.values.U1Domain((short) 0, (short) 255, (short) -256, (short) 0);
		}
		
		public U1Domain(short low, short high, short zeroBits, short oneBits)
		{
			this.low = low;
			this.high = high;
			this.zeroBits = zeroBits;
			this.oneBits = oneBits;
		}
	}
}
