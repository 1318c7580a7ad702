/*
 * One known unsigned 8-bit value as an integral domain: both bounds and the known-one mask are the
 * value, and the known-zero mask is its complement. The type range is 0 to 255, and value type
 * code 2 is shared with U1Domain.
 */
using com.ms.vjsharp.lang;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.@internal.apt;
using com.elrevia.velbero.dataflow;
using com.elrevia.velbero.dataflow.values;
 
namespace com.elrevia.velbero.@internal.dataflow.values
{
 
	public class U1Constant:IntegralDomain, AptIntegralDomain
	{
		private short _value;
		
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
			// The complement taken as an int also marks every bit above bit 7 as known zero, e.g.
			// value 5 gives -6.
			return (long) ((int) (~ _value));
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
			return (long) 255;
		}
		
		public override long typeValueMask()
		{
			return 255;
		}
		
		public override int bitSize()
		{
			return 8;
		}
		
		public override AptType frontEndType()
		{
			return AptTypeImpl.UByte;
		}
		
		public override int getValueType()
		{
			return 2;
		}
		
		public U1Constant(short value)
		{
			this._value = value;
		}
		
		public virtual short getValue()
		{
			return _value;
		}
	}
}
