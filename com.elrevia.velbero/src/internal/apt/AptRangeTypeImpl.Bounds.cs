using com.elrevia.velbero.apt;

namespace com.elrevia.velbero.@internal.apt
{
	public partial class AptRangeTypeImpl
	{
		/// <summary>
		/// Lowest value a bound expression allows: the low end of a range (low..high), 0 for an
		/// array length, or the type's minimum when there is no bound or it cannot be evaluated.
		/// </summary>
		public static long evaluateLowExpression(AptExpression bound, AptType type)
		{
			try
			{
				if (bound is AptRangeExpression)
					return evaluateExpression(((AptRangeExpression) bound).getLowExpression());
				if (bound != null)
				{
					evaluateExpression(bound);
					return 0L;
				}
			}
			catch (System.Exception)
			{
			}
			return limit(type, false);
		}

		/// <summary>
		/// Highest value a bound expression allows: the high end of a range, the length less one for
		/// an array length, or the type's maximum when there is no bound or it cannot be evaluated.
		/// </summary>
		public static long evaluateHighExpression(AptExpression bound, AptType type)
		{
			try
			{
				if (bound is AptRangeExpression)
					return evaluateExpression(((AptRangeExpression) bound).getHighExpression());
				if (bound != null)
					return evaluateExpression(bound) - 1L;
			}
			catch (System.Exception)
			{
			}
			return limit(type, true);
		}

		private static long limit(AptType type, bool high)
		{
			switch (type == null ? -1 : type.getKind())
			{
				case AptObject.BYTE_TYPE:
					return high ? sbyte.MaxValue : sbyte.MinValue;
				case AptObject.UBYTE_TYPE:
					return high ? byte.MaxValue : 0L;
				case AptObject.SHORT_TYPE:
					return high ? short.MaxValue : short.MinValue;
				case AptObject.USHORT_TYPE:
				case AptObject.CHAR_TYPE:
					return high ? ushort.MaxValue : 0L;
				case AptObject.INT_TYPE:
					return high ? int.MaxValue : int.MinValue;
				case AptObject.UINT_TYPE:
					return high ? uint.MaxValue : 0L;
				case AptObject.ULONG_TYPE:
					return high ? long.MaxValue : 0L;
				default:
					return high ? long.MaxValue : long.MinValue;
			}
		}
	}
}
