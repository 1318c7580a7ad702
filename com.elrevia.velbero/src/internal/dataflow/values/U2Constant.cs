/*
 * A single known value in the 0–65535 integral domain, answering that domain's bound and bit-mask
 * queries. The value serves as both bounds and as the ones mask, and its complement serves as the
 * zero mask.
 */
namespace com.elrevia.velbero.@internal.dataflow.values
{
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/dataflow/values/AptIntegralDomain;")]
	public class U2Constant : IntegralDomain, com.elrevia.velbero.dataflow.values.AptIntegralDomain
	{
		public static long MIN_VALUE = 0L;
		public static long MAX_VALUE = 65535L;
		private int value;
		public override bool isConstant()
		{
			return true;
		}
		
		public override long getLowValue()
		{
			return value;
		}
		
		public override long getHighValue()
		{
			return value;
		}
		
		public override long getZeroBitMask()
		{
			// For example, value 255 gives a zero mask of -256, and 255 | -256 = -1 means every
			// bit is known.
			return (value ^ -1);
		}
		
		public override long getOnesBitMask()
		{
			return value;
		}
		
		public override long minTypeValue()
		{
			return MIN_VALUE;
		}
		
		public override long maxTypeValue()
		{
			return MAX_VALUE;
		}
		
		public override long typeValueMask()
		{
			return 65535;
		}
		
		public override int bitSize()
		{
			return 16;
		}
		
		public override com.elrevia.velbero.apt.AptType frontEndType()
		{
			return com.elrevia.velbero.@internal.apt.AptTypeImpl.UShort;
		}
		
		public override int getValueType()
		{
			return 4;
		}
		
		public U2Constant(int value)
		{
			this.value = value;
		}
		
		public virtual int getValue()
		{
			return this.value;
		}
	}
}
