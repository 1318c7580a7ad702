/*
 * An 8-bit integral range bounded by l and h, where c holds bits known to be zero and s holds bits
 * known to be one, as returned by getZeroBitMask and getOnesBitMask. build normalises a candidate
 * from these four values and collapses it to a U1Constant when only one value remains.
 */
namespace com.elrevia.velbero.@internal.dataflow.values
{
	public class U1Domain : IntegralDomain
	{
		private const sbyte valueMask = (sbyte) -1;
		private short l;
		private short h;
		private short c;
		private short s;
		public override int bitSize()
		{
			return 8;
		}
		
		public override long getHighValue()
		{
			return this.h;
		}
		
		public override long getLowValue()
		{
			return this.l;
		}
		
		public override long getOnesBitMask()
		{
			return this.s;
		}
		
		public override long getZeroBitMask()
		{
			return this.c;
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
		
		public static com.elrevia.velbero.@internal.dataflow.values.IntegralDomain build(short l, short h, short c, short s)
		{
			// Marks as known zero every bit outside IntegralDomain.valueMask(h). No value is above
			// the bits not known zero, nor below the known-one bits, so the bounds are held to them.
			c |= (short) ((int) com.elrevia.velbero.@internal.dataflow.values.IntegralDomain.valueMask(h) ^ -1);
			if (h > (c ^ -1))
			{
				h = (short) (c ^ -1);
			}
			if (l < s)
			{
				l = s;
			}
			// When every bit is known, the value is s. For example, c = -4 and s = 3 give c | s =
			// -1, so the result is U1Constant(3).
			if ((c | s) == -1)
			{
				return new com.elrevia.velbero.@internal.dataflow.values.U1Constant(s);
			}
			else if (l == h)
			{
				// Equal bounds also leave a single value.
				return new com.elrevia.velbero.@internal.dataflow.values.U1Constant(l);
			}
			return new com.elrevia.velbero.@internal.dataflow.values.U1Domain(l, h, c, s);
		}
		
		public static com.elrevia.velbero.@internal.dataflow.values.U1Domain getEmpty()
		{
			// An empty range: the low bound 255 lies above the high bound 0.
			return new com.elrevia.velbero.@internal.dataflow.values.U1Domain((short) 255, (short) 0, (short) 0, (short) 0);
		}
		
		public static com.elrevia.velbero.@internal.dataflow.values.U1Domain getDefault()
		{
			// The full range 0–255; c = -256 marks every bit above the low eight as known zero.
			return new com.elrevia.velbero.@internal.dataflow.values.U1Domain((short) 0, (short) 255, (short) -256, (short) 0);
		}
		
		public U1Domain(short l, short h, short c, short s)
		{
			this.l = l;
			this.h = h;
			this.c = c;
			this.s = s;
		}
	}
}
