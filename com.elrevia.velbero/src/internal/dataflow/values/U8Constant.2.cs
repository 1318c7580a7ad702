/*
 * One known unsigned 64-bit value held in a signed long: both bounds and the known-one mask are
 * the value, and the known-zero mask is its complement. Value type code 8 is shared with U8Domain.
 */
using System;
using com.ms.vjsharp.lang;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.@internal.apt;
using com.elrevia.velbero.dataflow;
using com.elrevia.velbero.dataflow.values;
 
namespace com.elrevia.velbero.@internal.dataflow.values
{
 
	public class U8Constant:IntegralDomain, AptIntegralDomain
	{
		private long _value;
		
		public override bool isConstant()
		{
			return true;
		}
		
		public override long getLowValue()
		{
			return _value;
		}
		
		public override long getHighValue()
		{
			return _value;
		}
		
		public override long getZeroBitMask()
		{
			// Here the complement covers the whole width, e.g. value 1 gives -2.
			return ~ _value;
		}
		
		public override long getOnesBitMask()
		{
			return _value;
		}
		
		public override long minTypeValue()
		{
			return 0;
		}
		
		public override long maxTypeValue()
		{
			// All 64 bits are set, so the maximum reads as -1 when compared as a signed long.
			return unchecked((System.Int64) 0xffffffffffffffffL);
		}
		
		public override long typeValueMask()
		{
			return unchecked((System.Int64) 0xffffffffffffffffL);
		}
		
		public override int bitSize()
		{
			return 64;
		}
		
		public override AptType frontEndType()
		{
			return AptTypeImpl.ULong;
		}
		
		public override int getValueType()
		{
			return 8;
		}
		
		public U8Constant(long value)
		{
			this._value = value;
		}
		
		public virtual long getValue()
		{
			return _value;
		}
	}
}
