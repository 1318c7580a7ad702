/*
 * Wraps one modifier value as a tree node of kind KIND_MODIFIER, passing its AST node to the base
 * class, so that visitors reach modifiers like any other node.
 */
using com.elrevia.velbero.apt;
using System;

namespace com.elrevia.velbero.@internal.apt
{
	
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/apt/AptModifier;")]	public partial class AptModifierImpl:AptObjectWithCachedPosition, AptModifier
	{
		private int modifier;
		
		public override void  visit(AptVisitor visitor)
		{
			visitor.visitModifier(this);
		}
		
		public virtual int getModifier()
		{
			return modifier;
		}
		
		public AptModifierImpl(AptSourceAccessor sourceAccessor, int modifier, System.Object ast):base(sourceAccessor, KIND_MODIFIER, ast)
		{
			this.modifier = modifier;
		}
	}
}
