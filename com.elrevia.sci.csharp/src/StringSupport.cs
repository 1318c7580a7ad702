namespace com.elrevia.sci.csharp
{
	/// <summary>
	/// String comparison as Java's equals: two nulls are equal, a null and a string are not.
	/// </summary>
	public class StringSupport
	{
		public static bool equals(string a, string b)
		{
			return a == null ? b == null : a.Equals(b);
		}
	}
}
