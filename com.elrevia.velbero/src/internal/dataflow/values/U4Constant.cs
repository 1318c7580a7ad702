/*
 * Represents one fixed unsigned 32-bit value as an integral domain. Its low and high bounds are
 * both that value, and its masks mark every bit as known. It reports type code 6, the code that
 * ValueDomain.getDefault and getEmpty map to U4Domain, so a constant and a range of this type
 * share one code in the shared dispatch.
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
	public class U4Constant : IntegralDomain, AptIntegralDomain
	{
		public static long MIN_VALUE = 0L;
		public static long MAX_VALUE = 4294967295L;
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

		/// <summary>
		/// The zero mask is the complement of the value. For 5 (binary 101) it is every bit except
		/// bits 0 and 2, so the ones mask OR the zero mask gives -1, which is the test
		/// U4Domain.build uses to spot a constant.
		/// </summary>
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
			// 4294967295 has the low 32 bits set, which are the bits this type occupies in the
			// long.
			long a = 4294967295L;
            return a;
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
			this.value = value;
		}

		public virtual long getValue()
		{
			return value;
		}
	}
}
