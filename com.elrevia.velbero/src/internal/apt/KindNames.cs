/*
 * Short names for the expression and statement kinds and the language codes, as the node
 * implementations write them; the values are those of AptObject.
 */
using com.elrevia.velbero.apt;

namespace com.elrevia.velbero.@internal.apt
{
	internal static class Expression
	{
		public const int PRE_INCREMENT = AptObject.PRE_INC_EXPRESSION;
		public const int PRE_DECREMENT = AptObject.PRE_DEC_EXPRESSION;
		public const int POST_INCREMENT = AptObject.POST_INC_EXPRESSION;
		public const int POST_DECREMENT = AptObject.POST_DEC_EXPRESSION;
	}

	internal static class Statement
	{
		public const int USING_STATEMENT = AptObject.USING_STATEMENT;
	}

	public partial class AptMethodImpl
	{
		private const int LANGUAGE_JAVA = AptObject.JAVA_LANGUAGE;
		private const int LANGUAGE_CSHARP = AptObject.CSHARP_LANGUAGE;
		private const int LANGUAGE_VISUALBASIC = AptObject.VBNET_LANGUAGE;
		private const int KIND_METHOD_CONSTRUCTOR = AptObject.CONSTRUCTOR_DECLARATION;
		private const int KIND_METHOD_DESTRUCTOR = AptObject.DESTRUCTOR_DECLARATION;
		private const int KIND_METHOD_INITIALIZER = AptObject.CLASS_INITIALIZER_DECLARATION;
		private const int KIND_METHOD_DELEGATE = AptObject.DELEGATE_DECLARATION;
	}

	public partial class AptModifierImpl
	{
		private const int KIND_MODIFIER = AptObject.MODIFIER;
	}
}
