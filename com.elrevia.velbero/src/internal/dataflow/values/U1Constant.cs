/*
 * A single known value in the 0–255 integral domain, answering the same bound and bit-mask queries
 * as the range domain. The low and high bounds are both the value, the ones mask is the value, and
 * the zero mask is its complement.
 */
namespace com.elrevia.velbero.@internal.dataflow.values
{
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/dataflow/values/AptIntegralDomain;")]
	public class U1Constant : IntegralDomain, com.elrevia.velbero.dataflow.values.AptIntegralDomain
	{
		public static long MIN_VALUE = 0L;
		public static long MAX_VALUE = 255L;
		private short value;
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
			// The complement of the value: every bit clear in the value is known zero. For
			// example, value 5 gives -6, and 5 | -6 = -1 shows that every bit is known.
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
			return 255;
		}
		
		public override int bitSize()
		{
			return 8;
		}
		
		public override com.elrevia.velbero.apt.AptType frontEndType()
		{
			return com.elrevia.velbero.@internal.apt.AptTypeImpl.UByte;
		}
		
		public override int getValueType()
		{
			return 2;
		}
		
		public U1Constant(short value)
		{
			this.value = value;
		}
		
		public virtual short getValue()
		{
			return this.value;
		}
	}
}
