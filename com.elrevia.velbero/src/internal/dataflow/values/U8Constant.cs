/*
 * Represents one fixed unsigned 64-bit value as an integral domain whose low and high bounds are
 * both that value. Its ones mask is the value and its zero mask is the complement, so together
 * they cover every bit. It reports type code 8, which ValueDomain maps to U8Domain.
 */
using java.io;
using java.lang;
using com.elrevia.velbero.dataflow.flowgraph;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.@internal.apt;

namespace com.elrevia.velbero.@internal.dataflow.values
{
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/dataflow/values/AptIntegralDomain;")]
	public class U8Constant : IntegralDomain, AptIntegralDomain
	{
		public static long MIN_VALUE = 0L;
		public static long MAX_VALUE = -1L;
		private long value;
		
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
			return value ^ -1L;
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
			// All 64 bits belong to this type, so the mask has every bit set.
			long a = -1L;
            return a;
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
			this.value = value;
		}

		public virtual long getValue()
		{
			return value;
		}
	}
}
