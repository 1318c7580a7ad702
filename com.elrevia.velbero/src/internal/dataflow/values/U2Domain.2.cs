/*
 * A range of unsigned 16-bit values kept as low and high bounds plus known-zero and known-one bit
 * masks. build applies the same tightening as the 8-bit domain and collapses to a U2Constant when
 * every bit is known or the bounds meet.
 */
using com.ms.vjsharp.lang;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.@internal.apt;
using com.elrevia.velbero.dataflow;
using com.elrevia.velbero.dataflow.values;
 
namespace com.elrevia.velbero.@internal.dataflow.values
{
 
	public class U2Domain:IntegralDomain
	{
		private int _lowValue;
		private int _highValue;
		private int _zeroBits;
		private int _onesBits;
		
		public override int bitSize()
		{
			return 16;
		}
		
		public override long getHighValue()
		{
			return _highValue;
		}
		
		public override long getLowValue()
		{
			return _lowValue;
		}
		
		public override long getOnesBitMask()
		{
			return _onesBits;
		}
		
		public override long getZeroBitMask()
		{
			return _zeroBits;
		}
		
		public override long maxTypeValue()
		{
			return (long) 65535;
		}
		
		public override long minTypeValue()
		{
			return 0;
		}
		
		public override long typeValueMask()
		{
			return 65535;
		}
		
		public override AptType frontEndType()
		{
			return AptTypeImpl.UShort;
		}
		
		public override int getValueType()
		{
			return 4;
		}
		
		public static IntegralDomain build(int l, int h, int c, int s)
		{
			// Bits above the highest bit of h become known-zero; then h is held to the bits not
			// known zero and l to at least the known-one bits.
			c |= ((int) valueMask(h)) ^ - 1;
			// For example, if c ends as ~255, an h of 1000 drops to 255.
			if (h > (c ^ - 1)) h = c ^ - 1;
			if (l < s) l = s;
			// All bits known means one value, e.g. c = ~300 with s = 300 gives U2Constant(300).
			if ((c | s) == - 1)
				return new U2Constant(s);
			if (l == h)
				return new U2Constant(l);
			return new U2Domain(l, h, c, s);
		}
		
		public static U2Domain getEmpty()
		{
			// Low 65535 above high 0 marks the range empty.
			return new U2Domain(65535, 0, 0, 0);
		}
		
		public static U2Domain getDefault()
		{
			// Bits above bit 15 are known zero and no bit is known one.
			return new U2Domain(0, 65535, 65535 ^ - 1, 0);
		}
		
		public U2Domain(int l, int h, int c, int s)
		{
			_lowValue = l;
			_highValue = h;
			_zeroBits = c;
			_onesBits = s;
			return ;
		}
	}
}
