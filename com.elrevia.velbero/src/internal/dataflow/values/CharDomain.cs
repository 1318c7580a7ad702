/*
 * Describes a char range from l to h together with two bit masks, c and s, which getZeroBitMask
 * and getOnesBitMask return. build tightens a candidate's fields against each other before storing
 * them. When a single value remains, it returns a CharConstant instead of a range.
 */
namespace com.elrevia.velbero.@internal.dataflow.values
{
	using System;
	using AptType = com.elrevia.velbero.apt.AptType;
	using AptTypeImpl = com.elrevia.velbero.@internal.apt.AptTypeImpl;
	
	public class CharDomain : IntegralDomain
	{
		override public int bitSize()
		{
			return 16;
		}
		override public long getHighValue()
		{
			return (int) h;
		}
		override public long getLowValue()
		{
			return (int) l;
		}
		override public long getOnesBitMask()
		{
			return (int) s;
		}
		override public long getZeroBitMask()
		{
			return (int) c;
		}
		override public long maxTypeValue()
		{
			return 65535L;
		}
		override public long minTypeValue()
		{
			return 0L;
		}
		override public long typeValueMask()
		{
			return 65535L;
		}
		override public AptType frontEndType()
		{
			return AptTypeImpl.Char;
		}
		override public int getValueType()
		{
			return 9;
		}
		private const char valueMask = '\uFFFF';
		private char l;
		private char h;
		private char c;
		private char s;
		public static IntegralDomain build(char l, char h, char c, char s)
		{
			// Adds to c every bit that IntegralDomain.valueMask(h) leaves clear, and keeps the
			// result in 16 bits through the char cast.
			c = (char) (c | IntegralDomain.valueMask((int) h) ^ - 1);
			// The high bound is held to the bits not recorded in c.
			if (h > (char) (c ^ - 1))
				h = (char) (c ^ - 1);
			// The low bound is raised to at least the bits recorded in s.
			if (l < s)
				l = s;
			// Once each of the 16 bits lies in c or s, s is taken as the single value. Equal
			// bounds also give a constant.
			if ((c | s) == valueMask)
				return new CharConstant(s);
			else if (l == h)
				return new CharConstant(l);
			else
				return new CharDomain(l, h, c, s);
		}
		public static CharDomain getEmpty()
		{
			// Low bound 1 above high bound 0 encodes a range with no values.
			return new CharDomain('\u0001', '\0', '\0', '\0');
		}
		public static CharDomain getDefault()
		{
			// The whole char range, with no bit recorded in either mask.
			return new CharDomain('\0', '\uFFFF', '\0', '\0');
		}
		public CharDomain(char l, char h, char c, char s)
		{
			this.l = l;
			this.h = h;
			this.c = c;
			this.s = s;
		}
	}
}
