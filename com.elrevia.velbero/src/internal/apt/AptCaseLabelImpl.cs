/*
 * Represents a switch case label whose condition expression is optional. A null condition marks
 * the default label.
 */
using System;

using AptLabel = com.elrevia.velbero.apt.AptLabel;
using AptExpression = com.elrevia.velbero.apt.AptExpression;
using AptCaseLabel = com.elrevia.velbero.apt.AptCaseLabel;
using AptVisitor = com.elrevia.velbero.apt.AptVisitor;


namespace com.elrevia.velbero.@internal.apt
{
	public class AptCaseLabelImpl : AptLabelImpl, AptCaseLabel
	{
		public virtual AptExpression getCondition()
		{
			return condition;
		}

		public virtual bool isDefault()
		{
			return condition == null;
		}

		public override void visit(AptVisitor visitor)
		{
			visitor.visitCaseLabel(this);
		}

		public override void visitChildren(AptVisitor visitor)
		{
			visitor.visitExpression(condition);
		}

		/// <summary>
		/// The kind is fixed at 14 and null is passed as the last base argument. The condition may
		/// be null, in which case visitChildren passes null to visitExpression.
		/// </summary>
		public AptCaseLabelImpl(AptSourceAccessor sourceAccessor, System.Object ast, AptExpression condition):base(sourceAccessor, 14, ast, null)
		{
			this.condition = condition;
		}

		private AptExpression condition;
	}
}
