/*
 * Common contract for typed configuration parameters. It covers the id, name, type code, supported
 * languages and platform, text-based set and get, cloning, and assigning from another parameter.
 */
namespace com.elrevia.velbero.core
{
	[com.ms.vjsharp.cor.JavaInterface]
	public interface IParameter
	{
		int getType();
		string getId();
		string getName();
		int supportedLanguages();
		string supportedPlatform();
		bool setValue(string value);
		string getStringValue();
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		object MemberwiseClone();
		void assign(IParameter parameter);
	}

	/// <summary>
	/// Type codes run sequentially from INTEGER 0 to LIST 5, one value for each parameter kind.
	/// </summary>
	public static class IParameter_Fields
	{
		public const int INTEGER = 0;
		public const int BOOLEAN = 1;
		public const int STRING = 2;
		public const int REAL = 3;
		public const int ENUM = 4;
		public const int LIST = 5;
	}
}
