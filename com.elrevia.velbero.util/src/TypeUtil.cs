/*
 * Converts a boxed .NET primitive or DateTime into the matching Java wrapper object.
 */
using Byte = System.Byte;
using SByte = System.SByte;
using Short = System.Int16;

using DateTime = System.DateTime;

namespace com.elrevia.velbero.util
{
   using java.util;
   using Object = System.Object;

   /// <summary>Utility methods for executing the .NET to Java type conversions of the various fields</summary>
   public class TypeUtil
   {

		/// <summary>
		/// C# does not have reference to the object of primitive type, although wraps it with the boxing object
		/// when required. It is required to do the explicit casting, otherwise get the netlang.BooleanFlag cast
		/// or similar errors on any comparison of the values/references.
		/// </summary>
		public static Object javaTypeCast(Object value)
		{
			// Unsigned types move to a wider Java type that can hold their range: UInt32 becomes
			// Long and UInt16 becomes Integer. Byte, which holds 0 to 255, becomes Short, while
			// SByte maps to Java's signed Byte. A DateTime becomes a Date in milliseconds since
			// the Unix epoch: UTC ticks minus epoch ticks, divided by 10000 ticks per millisecond.
			// For example, one day after the epoch gives 864,000,000,000 ticks, which is
			// 86,400,000 ms.
			if (value is System.UInt64)
				value = ((System.UInt64)value) > long.MaxValue ? (Object)new java.math.BigInteger(value.ToString()) : new java.lang.Long((long)((System.UInt64)value));
			else if (value is System.Int64)
				value = new java.lang.Long((long)((System.Int64)value));
			else if (value is System.UInt32)
				value = new java.lang.Long((long)((System.UInt32)value));
			else if (value is System.Int32)
				value = new java.lang.Integer((int)((System.Int32)value));
			else if (value is System.UInt16)
				value = new java.lang.Integer((int)((System.UInt16)value));
			else if (value is System.Int16)
				value = new java.lang.Short((short)((System.Int16)value));
			else if (value is System.Double)
				value = new java.lang.Double((double)((System.Double)value));
			else if (value is System.Single)
				value = new java.lang.Float((float)((System.Single)value));
			else if (value is System.Char)
				value = new java.lang.Character((char)((System.Char)value));
			else if (value is System.Byte)
				value = new java.lang.Short((short)((System.Byte)value));
			else if (value is System.SByte)
				value = new java.lang.Byte((sbyte)((System.SByte)value));
			else if (value is System.Boolean)
				value = new java.lang.Boolean((bool)((bool)value));
			else if (value is DateTime)
				value = new java.util.Date((((DateTime)value).ToUniversalTime().Ticks - new DateTime(1970, 1, 1).Ticks) / 10000);
			
			// Strings, null and any type not tested above reach this point unchanged.
			return value;
		}
   }
}
