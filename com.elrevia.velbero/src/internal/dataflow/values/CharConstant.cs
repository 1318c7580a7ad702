/*
 * Models one char value as an integral range whose low and high bounds are both that value, inside
 * the unsigned 16-bit type range 0 to 65535.
 */
namespace com.elrevia.velbero.@internal.dataflow.values
{
	using System;
	using AptType = com.elrevia.velbero.apt.AptType;
	using AptTypeImpl = com.elrevia.velbero.@internal.apt.AptTypeImpl;
	using AptValueDomain = com.elrevia.velbero.dataflow.values.AptValueDomain;
	
	public class CharConstant : IntegralDomain
	{
		override public long getLowValue()
		{
			return (int) value;
		}
		override public long getHighValue()
		{
			return (int) value;
		}
		override public long getZeroBitMask()
		{
			// The bitwise complement of the value, widened to long, so bits above bit 15 come out
			// set as well. Example: 'A' (65) gives -66.
			return (value) ^ - 1;
		}
		override public long getOnesBitMask()
		{
			// The value's own bits form the ones mask, since every bit of a constant is known.
			return (int) value;
		}
		override public long minTypeValue()
		{
			return 0L;
		}
		override public long maxTypeValue()
		{
			return 65535L;
		}
		override public long typeValueMask()
		{
			return 65535L;
		}
		override public int bitSize()
		{
			return 16;
		}
		override public AptType frontEndType()
		{
			return AptTypeImpl.Char;
		}
		override public int getValueType()
		{
			return 9;
		}
		public CharConstant(char value)
		{
			this.value = value;
		}
		virtual public char getValue()
		{
			return value;
		}
		override public bool isConstant()
		{
			return true;
		}
		private char value;
	}
}
