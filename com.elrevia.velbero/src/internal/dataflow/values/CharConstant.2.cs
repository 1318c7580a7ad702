/*
 * Represents one known char value as an integral domain whose low and high bounds are both that
 * value, with the unsigned 16-bit range 0 to 65535 and value type 9, shared with CharDomain.
 */
using System;

namespace com.elrevia.velbero.@internal.dataflow.values
{
	using AptType = com.elrevia.velbero.apt.AptType;
	using System.Runtime.Remoting;
	using System.Runtime.CompilerServices;
	using System.Runtime.Remoting.Messaging;
	using System.Runtime.Remoting.Contexts;

	public class CharConstant : IntegralDomain
	{
		private char value;

		public override long getLowValue()
		{
			return (int)(char) this.value;
		}

		public override long getHighValue()
		{
			return (int)(char) this.value;
		}

		public override long getZeroBitMask()
		{
			// The complement spans all 64 bits, so every bit not set in the char, bits above 16
			// included, is reported as known zero; for 'A' (65) the ones mask is 65 and the zero
			// mask is -66.
			return this.value ^ -1;
		}

		public override long getOnesBitMask()
		{
			return (int)(char) this.value;
		}

		public override long minTypeValue()
		{
			return 0L;
		}

		public override long maxTypeValue()
		{
			return 65535L;
		}

		public override long typeValueMask()
		{
			return 65535L;
		}

		public override int bitSize()
		{
			return 16;
		}

		public override AptType frontEndType()
		{
			return com.elrevia.velbero.@internal.apt.AptTypeImpl.Char;
		}

		public override int getValueType()
		{
			return 9;
		}

		public CharConstant(char value)
		{
			this.value = value;
		}

		public virtual char getValue()
		{
			return this.value;
		}

		public override bool isConstant()
		{
			return true;
		}
	}
}
