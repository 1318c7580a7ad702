/*
 * A constraint on a generic type parameter. It holds a reference through which the constrained
 * declaration is looked up on demand.
 */
using System;
using com.ms.vjsharp.cor;
namespace com.elrevia.velbero.@internal.apt
{
	[JavaInterfaces("1;com/elrevia/velbero/apt/AptTemplateParameterConstraint;")]
	public class AptTemplateParameterConstraintImpl:AptObjectImpl, com.elrevia.velbero.apt.AptTemplateParameterConstraint
	{
		private AptDeclarationReference reference;

		public AptTemplateParameterConstraintImpl(AptSourceAccessor sourceAccessor, int kind, Object ast, AptDeclarationReference decl):base(sourceAccessor, kind, ast)
		{
			this.reference = decl;
		}

		public virtual com.elrevia.velbero.apt.AptDeclaration getReferencedDeclaration()
		{
			// With no reference the constraint names no declaration, so null is returned.
			if (reference != null)
			{
				return reference.getDeclaration();
			}
			return null;
		}
	}
}
