/*
 * Represents access through a pointer expression with an optional shift expression, built with
 * kind 170; getReference and getPointer both return the same pointer.
 */
using System;
namespace com.elrevia.velbero.@internal.apt
{
	using com.elrevia.velbero.apt;
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/apt/AptIndirectExpression;")]
	public class AptIndirectExpressionImpl : AptExpressionImpl, com.elrevia.velbero.apt.AptIndirectExpression
	{
		[com.ms.vjsharp.cor.JavaFlags(com.ms.vjsharp.cor.JavaModifiers.PROTECTED)]
		public AptExpression pointer;
		[com.ms.vjsharp.cor.JavaFlags(com.ms.vjsharp.cor.JavaModifiers.PROTECTED)]
		public AptExpression shift;
		public virtual AptExpression getReference()
		{
			return pointer;
		}
		public virtual AptExpression getPointer()
		{
			return pointer;
		}
		public virtual AptExpression getShift()
		{
			return shift;
		}
		public override void  visit(AptVisitor visitor)
		{
			visitor.visitIndirectExpression(this);
		}
		/// <summary>
		/// The pointer is always visited first; the shift follows only when one was supplied, so
		/// visitors never receive a null shift from this node.
		/// </summary>
		public override void  visitChildren(AptVisitor visitor)
		{
			visitor.visitExpression(pointer);
			if (shift != null)
			{
				visitor.visitExpression(shift);
			}
		}
		public AptIndirectExpressionImpl(AptSourceAccessor sourceAccessor, System.Object ast, AptType type, AptExpression pointer, AptExpression shift) : base(sourceAccessor, 170, ast, type)
		{
			this.pointer = pointer;
			this.shift = shift;
		}
	}
}
