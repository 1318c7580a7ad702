/*
 * Models a jump statement whose destination comes either from a label or from a directly supplied
 * target statement. The constructor registers the branch with its label.
 */
using System;
using com.elrevia.velbero.apt;

namespace com.elrevia.velbero.@internal.apt
{
	public class AptBranchStatementImpl : AptStatementImpl, AptBranchStatement
	{
		public virtual AptLabel getLabel()
		{
			return label;
		}

		public virtual AptStatement getTarget()
		{
			// A label takes precedence: when one is present, the stored target is ignored and the
			// label's own target is returned.
			return label == null?target:label.getTarget();
		}

		public override void visit(AptVisitor visitor)
		{
			visitor.visitBranchStatement(this);
		}

		public override void visitChildren(AptVisitor visitor)
		{
			visitor.visit(label);
		}

		public AptBranchStatementImpl(AptSourceAccessor sourceAccessor, int kind, System.Object ast, AptLabel label, AptStatement target):base(sourceAccessor, kind, ast)
		{
			this.label = label;
			this.target = target;
			if (label != null)
				((AptLabelImpl) label).addReference(this);
		}

		private AptLabel label;
		private AptStatement target;
	}
}
