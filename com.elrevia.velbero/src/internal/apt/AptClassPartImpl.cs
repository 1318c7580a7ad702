/*
 * Declaration node for an unnamed or static class body; it hands everything to the declaration
 * base and does nothing when analyzed.
 */
using com.elrevia.velbero.apt;
using System;

namespace com.elrevia.velbero.@internal.apt
{

	/// <summary>
	/// Description of an unnamed class body used in object construction expressions.
	/// </summary>
	public class AptClassPartImpl : AptDeclarationImpl, AptClassPart
	{

		/// <param name="kind">One of {@link AptProtocol.AST_UnnamedClassPart} or
		///	{@link AptProtocol.AST_StaticClassPart}</param>
		public AptClassPartImpl(AptSourceAccessor sourceAccessor, int kind, System.Object ast, AptAttribute[] attributes, AptModifier[] modifiers) : base(sourceAccessor, kind, ast, attributes, modifiers)
		{
		}
		/// <summary>
		/// Empty, so no analyzer callback runs for this node.
		/// </summary>
		public override void  analyze(AptAnalyzer analyzer)
		{
		}
	}
}
