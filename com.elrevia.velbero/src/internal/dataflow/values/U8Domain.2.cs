/*
 * A range of unsigned 64-bit values held in signed longs as low and high bounds plus known-zero
 * and known-one bit masks. build compares bounds as unsigned, so values with the top bit set,
 * which read as negative, order above all others. It collapses to a U8Constant when every bit is
 * known or the bounds meet.
 */
using System;
using com.ms.vjsharp.lang;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.@internal.apt;
using com.elrevia.velbero.dataflow;
using com.elrevia.velbero.dataflow.values;
 
namespace com.elrevia.velbero.@internal.dataflow.values
{
 
	public class U8Domain:IntegralDomain
	{
		private long _lowValue;
		private long _highValue;
		private long _zeroBits;
		private long _onesBits;
		
		public override int bitSize()
		{
			return 64;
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
			return unchecked((System.Int64) 0xffffffffffffffffL);
		}
		
		public override long minTypeValue()
		{
			return 0;
		}
		
		public override long typeValueMask()
		{
			return unchecked((System.Int64) 0xffffffffffffffffL);
		}
		
		public override AptType frontEndType()
		{
			return AptTypeImpl.ULong;
		}
		
		public override int getValueType()
		{
			return 8;
		}
		
		public static IntegralDomain build(long l, long h, long c, long s)
		{
			// Only a non-negative l leads to the bits above h's highest bit being marked known
			// zero.
			if (l >= 0)
			{
				long sv = valueMask(h);
				c |= (sv ^ - 1);
			}
			// A negative l marks the top bit as known-one before bounds are adjusted.
			if (l < 0)
				s = s | System.Int64.MinValue;
			// For example, with c = ~0xFF an h of -1, the largest unsigned value, drops to 255.
			if ((ulong) h > (ulong) (c ^ - 1)) h = c ^ - 1;
			if ((ulong) l < (ulong) s) l = s;
			if ((c | s) == - 1)
				return new U8Constant(s);
			if (l == h)
				return new U8Constant(l);
			return new U8Domain(l, h, c, s);
		}
		
		public static U8Domain getEmpty()
		{
			return new U8Domain(System.Int64.MaxValue, 0, 0, 0);
		}
		
		public static U8Domain getDefault()
		{
			// The full range ends at Int64.MaxValue and no bit is known, whereas the smaller
			// domains' defaults mark the bits above their width as known zero.
			return new U8Domain(0, System.Int64.MaxValue, 0, 0);
		}
		
		public U8Domain(long l, long h, long c, long s)
		{
			_lowValue = l;
			_highValue = h;
			_zeroBits = c;
			_onesBits = s;
			return ;
		}
	}
}
