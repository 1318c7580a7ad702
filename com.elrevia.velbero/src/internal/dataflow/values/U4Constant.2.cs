/*
 * One known unsigned 32-bit value held in a long: both bounds and the known-one mask are the
 * value, and the known-zero mask is its complement. The type range is 0 to 0xffffffff, and value
 * type code 6 is shared with U4Domain.
 */
using com.ms.vjsharp.lang;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.@internal.apt;
using com.elrevia.velbero.dataflow;
using com.elrevia.velbero.dataflow.values;
 
namespace com.elrevia.velbero.@internal.dataflow.values
{
 
	public class U4Constant:IntegralDomain, AptIntegralDomain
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
			// Complementing the long sets bits 32 to 63 for any value in range, e.g. value 0 gives
			// -1.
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
			return unchecked((long) 0xffffffff);
		}
		
		public override long typeValueMask()
		{
			return unchecked((long) 0xffffffff);
		}
		
		public override int bitSize()
		{
			return 32;
		}
		
		public override AptType frontEndType()
		{
			return AptTypeImpl.UInt;
		}
		
		public override int getValueType()
		{
			return 6;
		}
		
		public U4Constant(long value)
		{
			this._value = value;
		}
		
		public virtual long getValue()
		{
			return _value;
		}
	}
}
