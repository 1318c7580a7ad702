/*
 * One known unsigned 16-bit value as an integral domain: both bounds and the known-one mask are
 * the value, and the known-zero mask is its complement. The type range is 0 to 65535, and value
 * type code 4 is shared with U2Domain.
 */
using com.ms.vjsharp.lang;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.@internal.apt;
using com.elrevia.velbero.dataflow;
using com.elrevia.velbero.dataflow.values;
 
namespace com.elrevia.velbero.@internal.dataflow.values
{
 
	public class U2Constant:IntegralDomain, AptIntegralDomain
	{
		private int _value;
		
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
			// As an int complement, every bit above bit 15 is also known zero, e.g. value 256
			// gives -257.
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
			return (long) 65535;
		}
		
		public override long typeValueMask()
		{
			return 65535;
		}
		
		public override int bitSize()
		{
			return 16;
		}
		
		public override AptType frontEndType()
		{
			return AptTypeImpl.UShort;
		}
		
		public override int getValueType()
		{
			return 4;
		}
		
		public U2Constant(int value)
		{
			this._value = value;
		}
		
		public virtual int getValue()
		{
			return _value;
		}
	}
}
