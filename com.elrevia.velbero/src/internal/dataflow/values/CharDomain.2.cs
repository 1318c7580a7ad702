/*
 * Represents a char value as a range from lowValue to highValue plus masks of bits known to be
 * zero and known to be one. build normalizes these four parts, tightening the bounds from the
 * known bits and returning a CharConstant once the value is fixed, while the public constructor
 * stores them unchecked.
 */
using System;

namespace com.elrevia.velbero.@internal.dataflow.values
{
	using AptType = com.elrevia.velbero.apt.AptType;
	using AptValueDomain = com.elrevia.velbero.dataflow.values.AptValueDomain;
	using System.Runtime.Remoting;
	using System.Runtime.CompilerServices;
	using System.Runtime.Remoting.Messaging;
	using System.Runtime.Remoting.Contexts;

	public class CharDomain : IntegralDomain
	{
		private char lowValue;

		private char highValue;

		private char zeroBits;

		private char oneBits;

		public override int bitSize()
		{
			return 16;
		}

		public override long getHighValue()
		{
			return (int)(char) this.highValue;
		}

		public override long getLowValue()
		{
			return (int)(char) this.lowValue;
		}

		public override long getOnesBitMask()
		{
			return (int)(char) this.oneBits;
		}

		public override long getZeroBitMask()
		{
			return (int)(char) this.zeroBits;
		}

		public override long maxTypeValue()
		{
			return 65535L;
		}

		public override long minTypeValue()
		{
			return 0L;
		}

		public override long typeValueMask()
		{
			return 65535L;
		}

		public override AptType frontEndType()
		{
			return com.elrevia.velbero.@internal.apt.AptTypeImpl.Char;
		}

		public override int getValueType()
		{
			return 9;
		}

		public static IntegralDomain build(char l, char h, char c, char s)
		{
			// Marks bits outside valueMask(h) as known zero, then holds the high bound to the bits
			// not known zero. This must run before the constant test below, which relies on c.
			c = (char)(c | valueMask(h) ^ -1);
			// A value can set no bit known to be zero, so it is at most the complement of c, and
			// it must set every bit of s, so it is at least s.
			if (h > (char)(c ^ -1))
				h = (char)(c ^ -1);
			if (l < s)
				l = s;
			// When every bit is known, s is the value. Example: with c = 0xFF00 and s = 0x0003
			// after the first step, l = 0 and h = 0x1000, h drops to 0x00FF and l rises to 3; c |
			// s is not 0xFFFF and l differs from h, so a CharDomain results.
			if ((c | s) == 65535)
			{
				return new CharConstant(s);
			}
			else if (l == h)
			{
				return new CharConstant(l);
			}
			else
			{
				return new CharDomain(l, h, c, s);
			}
		}

		/// <summary>
		/// Low 1 above high 0 marks the empty range.
		/// </summary>
		public static CharDomain getEmpty()
		{
			return new CharDomain('\u0001', '\0', '\0', '\0');
		}

		public static CharDomain getDefault()
		{
			return new CharDomain('\0', '\uffff', '\0', '\0');
		}

		public CharDomain(char l, char h, char c, char s)
		{
			this.lowValue = l;
			this.highValue = h;
			this.zeroBits = c;
			this.oneBits = s;
		}
	}
}
