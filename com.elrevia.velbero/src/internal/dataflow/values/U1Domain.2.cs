/*
 * A range of unsigned 8-bit values held as low and high bounds plus masks of bits known zero and
 * known one. build tightens these four facts and collapses to a U1Constant when every bit is known
 * or the bounds meet.
 */
using com.ms.vjsharp.lang;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.@internal.apt;
using com.elrevia.velbero.dataflow;
using com.elrevia.velbero.dataflow.values;
 
namespace com.elrevia.velbero.@internal.dataflow.values
{
 
	public class U1Domain:IntegralDomain
	{
		private short _lowValue;
		private short _highValue;
		private short _zeroBits;
		private short _onesBits;
		
		public override int bitSize()
		{
			return 8;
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
			return (long) 255;
		}
		
		public override long minTypeValue()
		{
			return 0;
		}
		
		public override long typeValueMask()
		{
			return 255;
		}
		
		public override AptType frontEndType()
		{
			return AptTypeImpl.UByte;
		}
		
		public override int getValueType()
		{
			return 2;
		}
		
		public static IntegralDomain build(short l, short h, short c, short s)
		{
			// Bits above the highest bit of h are marked known-zero, and h is then held to the bits
			// not known zero.
			c = (short) (c | ((int) valueMask(h)) ^ - 1);
			// For example, if c ends as ~15, an h of 200 drops to 15.
			if (h > (c ^ - 1)) h = (short) (c ^ - 1);
			// The low bound is raised to at least the known-one bits, e.g. s = 4 lifts l = 1 to 4.
			if (l < s) l = s;
			// Every bit known means one value, e.g. c = ~5 with s = 5 gives U1Constant(5).
			if ((c | s) == - 1)
				return new U1Constant(s);
			if (l == h)
				return new U1Constant(l);
			return new U1Domain(l, h, c, s);
		}
		
		public static U1Domain getEmpty()
		{
			// A low bound above the high bound marks the range empty.
			return new U1Domain(255, 0, 0, 0);
		}
		
		public static U1Domain getDefault()
		{
			// Bits above bit 7 are known zero and no bit is known one.
			return new U1Domain(0, 255, 255 ^ - 1, 0);
		}
		
		public U1Domain(short l, short h, short c, short s)
		{
			_lowValue = l;
			_highValue = h;
			_zeroBits = c;
			_onesBits = s;
			return ;
		}
	}
}
