/*
 * A 16-bit integral range with bounds l and h, known-zero bits c and known-one bits s. It mirrors
 * the 8-bit range domain but uses int fields and 65535 as the type mask. build tightens the bounds
 * against the bit masks and returns a U2Constant whenever only one value remains.
 */
namespace com.elrevia.velbero.@internal.dataflow.values
{
	public class U2Domain : IntegralDomain
	{
		private const short valueMask = (short) -1;
		private int l;
		private int h;
		private int c;
		private int s;
		public override int bitSize()
		{
			return 16;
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
		
		public static com.elrevia.velbero.@internal.dataflow.values.IntegralDomain build(int l, int h, int c, int s)
		{
			// Bits outside IntegralDomain.valueMask(h) become known zero. The high bound is then
			// held to the bits not known zero, and the low bound to at least the known-one bits.
			c |= (int) com.elrevia.velbero.@internal.dataflow.values.IntegralDomain.valueMask(h) ^ -1;
			if (h > (c ^ -1))
			{
				h = c ^ -1;
			}
			if (l < s)
			{
				l = s;
			}
			// For example, c = -256 and s = 255 give c | s = -1, so every bit is known and the
			// result is U2Constant(255).
			if ((c | s) == -1)
			{
				return new com.elrevia.velbero.@internal.dataflow.values.U2Constant(s);
			}
			else if (l == h)
			{
				return new com.elrevia.velbero.@internal.dataflow.values.U2Constant(l);
			}
			return new com.elrevia.velbero.@internal.dataflow.values.U2Domain(l, h, c, s);
		}
		
		public static com.elrevia.velbero.@internal.dataflow.values.U2Domain getEmpty()
		{
			// An empty range: the low bound 65535 lies above the high bound 0.
			return new com.elrevia.velbero.@internal.dataflow.values.U2Domain(65535, 0, 0, 0);
		}
		
		public static com.elrevia.velbero.@internal.dataflow.values.U2Domain getDefault()
		{
			// The full range 0–65535; c = -65536 marks every bit above the low sixteen as known
			// zero.
			return new com.elrevia.velbero.@internal.dataflow.values.U2Domain(0, 65535, -65536, 0);
		}
		
		public U2Domain(int l, int h, int c, int s)
		{
			this.l = l;
			this.h = h;
			this.c = c;
			this.s = s;
		}
	}
}
