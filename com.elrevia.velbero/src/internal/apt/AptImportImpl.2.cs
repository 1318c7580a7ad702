/*
 * Records an import of kind 2: a reference to the imported declaration, whether it is on demand,
 * and an optional alias.
 */
using com.elrevia.velbero.apt;
using com.ms.vjsharp.cor;
namespace com.elrevia.velbero.@internal.apt
{
	[JavaInterfaces("1;com/elrevia/velbero/apt/AptImport;")]
	public class AptImportImpl : AptObjectImpl, AptImport
	{
		private AptDeclarationReference declaration;
		private bool onDemand;
		private string alias;

		public AptImportImpl(object ast, AptDeclarationReference declaration, bool isOnDemand, string alias)
			:base(2, ast)
		{
			this.declaration = declaration;
			onDemand = isOnDemand;
			this.alias = alias;
		}

		public virtual AptDeclaration getImportedDeclaration()
		{
			// Resolves through the stored reference on every call rather than caching the
			// declaration.
			return declaration.getDeclaration();
		}

		public virtual bool isOnDemand()
		{
			return onDemand;
		}

		public virtual string getAlias()
		{
			return alias;
		}

		public override void visit(AptVisitor visitor)
		{
			visitor.visitImport(this);
		}
	}
}
