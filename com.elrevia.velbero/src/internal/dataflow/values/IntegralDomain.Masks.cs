using System;
using com.elrevia.velbero.dataflow.values;

namespace com.elrevia.velbero.@internal.dataflow.values
{
	public abstract partial class IntegralDomain
	{
		private static java.util.HashMap typeNames()
		{
			java.util.HashMap names = new java.util.HashMap();
			names.put(new java.lang.Integer(AptDomainType_Fields.I1), "I1");
			names.put(new java.lang.Integer(AptDomainType_Fields.U1), "U1");
			names.put(new java.lang.Integer(AptDomainType_Fields.I2), "I2");
			names.put(new java.lang.Integer(AptDomainType_Fields.U2), "U2");
			names.put(new java.lang.Integer(AptDomainType_Fields.I4), "I4");
			names.put(new java.lang.Integer(AptDomainType_Fields.U4), "U4");
			names.put(new java.lang.Integer(AptDomainType_Fields.I8), "I8");
			names.put(new java.lang.Integer(AptDomainType_Fields.U8), "U8");
			names.put(new java.lang.Integer(AptDomainType_Fields.CHAR), "CHAR");
			return names;
		}

		/// <summary> The smallest mask of low ones covering every bit a value up to h can set;
		/// -1 for a negative h. </summary>
		public static int valueMask(int h)
		{
			return (int) valueMask((long) h);
		}

		public static long valueMask(long h)
		{
			if (h < 0L)
				return -1L;
			long mask = 0L;
			while ((mask & h) != h)
				mask = (mask << 1) | 1L;
			return mask;
		}

		/// <summary> Position of the first bit of the type that is not known zero, or bitSize when
		/// all are. </summary>
		private int ffc(long zeroBits)
		{
			int n = bitSize();
			for (int i = 0; i < n; i++)
				if ((zeroBits & (1L << i)) == 0L)
					return i;
			return n;
		}

		/// <summary> Position of the last bit of the type that is not known zero, or -1 when all
		/// are. </summary>
		private int lfc(long zeroBits)
		{
			for (int i = bitSize() - 1; i >= 0; i--)
				if ((zeroBits & (1L << i)) == 0L)
					return i;
			return -1;
		}

		/// <summary> Builds the domain of the new range after an increment or negation; the known
		/// bits are those the range itself fixes. </summary>
		private AptIntegralDomain computeMasksForIncAndBuild(long newLow, long newHigh, int oob)
		{
			return build(getValueType(), newLow, newHigh, 0L, 0L, oob);
		}

		private AptIntegralDomain computeMasksForDecAndBuild(long newLow, long newHigh, int oob)
		{
			return build(getValueType(), newLow, newHigh, 0L, 0L, oob);
		}
	}
}
