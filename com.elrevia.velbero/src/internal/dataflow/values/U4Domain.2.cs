/*
 * A range of unsigned 32-bit values held in longs as low and high bounds plus known-zero and
 * known-one bit masks. build tightens them as the smaller unsigned domains do and collapses to a
 * U4Constant when every bit is known or the bounds meet.
 */
using com.ms.vjsharp.lang;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.@internal.apt;
using com.elrevia.velbero.dataflow;
using com.elrevia.velbero.dataflow.values;
 
namespace com.elrevia.velbero.@internal.dataflow.values
{
 
	public class U4Domain:IntegralDomain
	{
		private long _lowValue;
		private long _highValue;
		private long _zeroBits;
		private long _onesBits;
		
		public override int bitSize()
		{
			return 32;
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
			return unchecked((long) 0xffffffff);
		}
		
		public override long minTypeValue()
		{
			return 0;
		}
		
		public override long typeValueMask()
		{
			return unchecked((long) 0xffffffff);
		}
		
		public override AptType frontEndType()
		{
			return AptTypeImpl.UInt;
		}
		
		public override int getValueType()
		{
			return 6;
		}
		
		public static IntegralDomain build(long l, long h, long c, long s)
		{
			// Bits above the highest bit of h become known-zero, and h is held to the bits not
			// known zero and l to at least the known-one bits.
			c |= ((long) valueMask(h)) ^ - 1;
			// For example, with c = ~0xFFFF an h of 70000 drops to 65535.
			if (h > (c ^ - 1)) h = c ^ - 1;
			if (l < s) l = s;
			// All bits known means one value, e.g. c = ~7 with s = 7 gives U4Constant(7).
			if ((c | s) == - 1)
				return new U4Constant(s);
			if (l == h)
				return new U4Constant(l);
			return new U4Domain(l, h, c, s);
		}
		
		public static U4Domain getEmpty()
		{
			// Low 0xffffffff above high 0 marks the range empty.
			return new U4Domain(unchecked((long) 0xffffffff), 0, 0, 0);
		}
		
		public static U4Domain getDefault()
		{
			// Bits 32 to 63 are known zero, since the complement of 0xffffffff as a long sets only
			// those, and no bit is known one.
			return new U4Domain(0, unchecked((long) 0xffffffff), unchecked((long) 0xffffffff) ^ - 1, 0);
		}
		
		public U4Domain(long l, long h, long c, long s)
		{
			_lowValue = l;
			_highValue = h;
			_zeroBits = c;
			_onesBits = s;
			return ;
		}
	}
}
