/*
 * Represents an import of kind 2: a declaration reference, an on-demand flag and an optional
 * alias. getImportedDeclaration resolves the reference anew on every call instead of keeping the
 * resolved declaration.
 */
using System;
namespace com.elrevia.velbero.@internal.apt
{
	using com.elrevia.velbero.apt;
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/apt/AptImport;")]
	public class AptImportImpl : AptObjectImpl, com.elrevia.velbero.apt.AptImport
	{
		private AptDeclarationReference declaration;
		private bool onDemand;
		private System.String alias;
		public AptImportImpl(AptSourceAccessor sourceAccessor, System.Object ast, AptDeclarationReference declaration, bool isOnDemand, System.String alias) : base(sourceAccessor, 2, ast)
		{
			this.declaration = declaration;
			onDemand = isOnDemand;
			this.alias = alias;
		}
		public virtual AptDeclaration getImportedDeclaration()
		{
			return declaration.getDeclaration();
		}
		public virtual bool isOnDemand()
		{
			return onDemand;
		}
		public virtual System.String getAlias()
		{
			return alias;
		}
		public override void  visit(AptVisitor visitor)
		{
			visitor.visitImport(this);
		}
	}
}
