/*
 * Represents a compilation unit as a package-kind node that also carries its import list. It
 * passes the package kind, its declarations and a fixed true flag to the package base. Its parent
 * always comes from the source accessor's scope lookup, not from a stored parent.
 */
using com.elrevia.velbero.apt;
using com.ms.vjsharp.cor;
namespace com.elrevia.velbero.@internal.apt
{
	[JavaInterfaces("1;com/elrevia/velbero/apt/AptCompilationUnit;")]
	public class AptCompilationUnitImpl : AptPackageImpl, AptCompilationUnit
	{
		private AptImport[] imports;
		[JavaFlags(0)]
		public bool visitClasses;


		public override AptObject getParent()
		{
			return (AptObject)sourceAccessor.getScope(this);
		}

		public AptCompilationUnitImpl(System.Object ast, AptAttribute[] attributes, AptDeclaration[] declarations, AptImport[] imports, bool visitClasses)
			: base(AptKind.Package, ast, attributes, declarations, true)
		{
			this.imports = imports;
			this.visitClasses = visitClasses;
		}

		public virtual AptImport[] getImports()
		{
			return imports;
		}

		public override void visit(AptVisitor visitor)
		{
			visitor.visitCompilationUnit(this);
		}

        public override void visitChildren(AptVisitor visitor)
        {
            // The inherited package children are visited only when visitClasses is set. The
            // imports are visited in every case, after those children.
            if (visitClasses)
            {
                base.visitChildren(visitor);
            }
            visitor.visit((AptObject[])this.imports);
        }
	}
}
