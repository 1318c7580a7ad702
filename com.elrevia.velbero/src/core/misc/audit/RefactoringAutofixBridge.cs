/*
 * Factory for automatic code fixes built from syntax-tree nodes. Every method takes the fix name
 * first, then the nodes to change and any extra data, and returns an AutoFix. The result can be
 * attached to an audit message through addAutoFix.
 */
namespace com.elrevia.velbero.core.misc.audit
{
	[com.ms.vjsharp.cor.JavaInterface]
	public interface RefactoringAutofixBridge
	{
		com.elrevia.velbero.core.audit.AutoFix createChangeStaticAccesToBaseAutofix(string autoFixName, com.elrevia.velbero.apt.AptExpression access, com.elrevia.velbero.apt.AptClass declaringClass);
		com.elrevia.velbero.core.audit.AutoFix createChangeAccesToStaticBaseAutofix(string autoFixName, com.elrevia.velbero.apt.AptExpression expression, com.elrevia.velbero.apt.AptDeclaration declaration);
		/// <summary>
		/// toRemove and toAdd are int modifier values. The next overload takes any declaration
		/// instead of a variable, so class-level and variable-level modifier changes share one
		/// name.
		/// </summary>
		com.elrevia.velbero.core.audit.AutoFix createChangeModifiersAutofix(string autoFixName, com.elrevia.velbero.apt.AptVariable declaration, int toRemove, int toAdd);
		com.elrevia.velbero.core.audit.AutoFix createChangeModifiersAutofix(string autoFixName, com.elrevia.velbero.apt.AptDeclaration cls, int toRemove, int toAdd);
		/// <summary>
		/// Takes an int start value together with an array of constant variables, rather than a
		/// single node.
		/// </summary>
		com.elrevia.velbero.core.audit.AutoFix createReEnumerateAutofix(string autoFixName, int initValue, com.elrevia.velbero.apt.AptVariable[] constants);
		com.elrevia.velbero.core.audit.AutoFix createAddParenthesesAutofix(string autoFixName, com.elrevia.velbero.apt.AptExpression[] aptExpressions);
		/// <summary>
		/// Two overloads remove either a general declaration or a variable, chosen by the static
		/// type of the argument.
		/// </summary>
		com.elrevia.velbero.core.audit.AutoFix createRemoveAutofix(string autoFixName, com.elrevia.velbero.apt.AptDeclaration declaration);
		com.elrevia.velbero.core.audit.AutoFix createRemoveAutofix(string autoFixName, com.elrevia.velbero.apt.AptVariable variable);
		com.elrevia.velbero.core.audit.AutoFix createAddBracesAutofix(string autoFixName, com.elrevia.velbero.apt.AptStatement stmt);
		/// <summary>
		/// The target type is given as a fully qualified name string, not as a class node.
		/// </summary>
		com.elrevia.velbero.core.audit.AutoFix createAddCastAutofix(string autoFixName, com.elrevia.velbero.apt.AptExpression expression, string fqName);
		com.elrevia.velbero.core.audit.AutoFix createReplaceEQExpressionByEqualsAutofix(string autoFixName, com.elrevia.velbero.apt.AptBinaryExpression expr);
		/// <summary>
		/// The cast target can be given as a fully qualified name string or, in the next overload,
		/// as an AptClass.
		/// </summary>
		com.elrevia.velbero.core.audit.AutoFix createReplaceCastAutofix(string autoFixName, com.elrevia.velbero.apt.AptCastExpression expression, string fqName);
		com.elrevia.velbero.core.audit.AutoFix createReplaceCastAutofix(string autoFixName, com.elrevia.velbero.apt.AptCastExpression expression, com.elrevia.velbero.apt.AptClass aptClass);
		com.elrevia.velbero.core.audit.AutoFix createLongLiteralExpressionAutofix(string autoFixName, com.elrevia.velbero.apt.AptLiteralExpression expr);
		com.elrevia.velbero.core.audit.AutoFix createRemoveParenthesesAutofix(string autoFixName, com.elrevia.velbero.apt.AptExpression expr);
		/// <summary>
		/// The only factory here that works from a position and raw text rather than from a syntax
		/// node.
		/// </summary>
		com.elrevia.velbero.core.audit.AutoFix createAddCommentAutofix(string autoFixName, com.elrevia.velbero.apt.AptPosition pos, string text);
	}
}
