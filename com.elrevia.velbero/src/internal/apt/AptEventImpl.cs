/*
 * Represents an event declaration as a variable of kind 308 with no initial value or initializer,
 * holding its add and remove methods exactly as given for callers to read back.
 */
using System;
namespace com.elrevia.velbero.@internal.apt
{
	using com.elrevia.velbero.apt;
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/apt/AptEvent;")]
	public class AptEventImpl : AptVariableImpl, com.elrevia.velbero.apt.AptEvent
	{
		private AptMethod addMethod;
		private AptMethod removeMethod;
		public AptEventImpl(AptSourceAccessor sourceAccessor, System.Object ast, AptAttribute[] attributes, AptModifier[] modifiers, AptType type, AptMethod addMethod, AptMethod removeMethod) : base(sourceAccessor, 308, ast, attributes, modifiers, type, null, null)
		{
			this.addMethod = addMethod;
			this.removeMethod = removeMethod;
		}
		public virtual AptMethod getAddMethod()
		{
			return addMethod;
		}
		public virtual AptMethod getRemoveMethod()
		{
			return removeMethod;
		}
		public override void visitChildren(AptVisitor visitor)
		{
			base.visitChildren(visitor);
			visitor.visitDeclaration(addMethod);
			visitor.visitDeclaration(removeMethod);
		}
	}
}
