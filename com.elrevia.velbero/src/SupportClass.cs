/*
 * Java string and array operations in the form the converted program-tree and tuple code calls
 * them.
 */
internal class SupportClass
{
	public static bool StringStartsWith(string text, string prefix)
	{
		return text.StartsWith(prefix, System.StringComparison.Ordinal);
	}

	public static bool StringEquals(string a, string b)
	{
		return a == null ? b == null : string.Equals(a, b, System.StringComparison.Ordinal);
	}

	public class ArraySupport
	{
		public static void ArrayCopy(System.Array source, int sourceIndex, System.Array destination, int destinationIndex, int length)
		{
			System.Array.Copy(source, sourceIndex, destination, destinationIndex, length);
		}
	}
}
