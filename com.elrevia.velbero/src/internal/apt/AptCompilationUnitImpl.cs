/*
 * Top-level node for a source file. It holds the file's imports, gets its comments from the source
 * accessor, and sends visitors and analyzers to the compilation-unit callbacks.
 */
using System;
using com.elrevia.velbero.apt;

namespace com.elrevia.velbero.@internal.apt
{

	/// <summary>
	/// Description of a compilation unit.
	/// A <b>compilation unit</b> is the java source (in a single file) that
	/// is compiled to generate all the classes (inner classes, top-level classes).
	/// </summary>
	public class AptCompilationUnitImpl : AptPackageImpl, AptCompilationUnit
	{
		public override AptObject getParent()
		{
			// The parent always comes from the accessor's scope lookup.
			return sourceAccessor.getScope(this);
		}

		private AptImport[] imports;

		public AptCompilationUnitImpl(AptSourceAccessor sourceAccessor, System.Object ast, AptAttribute[] attributes, AptImport[] imports, bool visitClasses) : base(sourceAccessor, 1, ast, attributes, true)
		{
			this.imports = imports;
			this.visitClasses = visitClasses;
		}
		public virtual AptImport[] getImports()
		{
			return imports;
		}
		public virtual AptComment[] getComments()
		{
			return sourceAccessor.getAllComments(this);
		}
		public override void visit(AptVisitor visitor)
		{
			visitor.visitCompilationUnit(this);
		}
		public override void analyze(AptAnalyzer analyzer)
		{
			analyzer.analyzeCompilationUnit(this);
		}
		public override void visitChildren(AptVisitor visitor)
		{
			// Member declarations are visited only when visitClasses is set; imports are always
			// visited, after them. Because the field is public, changing it affects later visits.
			if (visitClasses)
			{
				base.visitChildren(visitor);
			}
			// sub classes are part of members
			visitor.visit(imports);
		}

		public bool visitClasses;
	}
}
