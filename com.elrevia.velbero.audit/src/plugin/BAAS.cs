/*
 * Reports a conditional expression whose true and false branches compare equal, and an if
 * statement whose then and else statements compare equal, using the tree nodes' Equals. An if with
 * no then statement is skipped.
 */
using System;
using com.elrevia.velbero.core.audit;
using com.elrevia.velbero.apt;

namespace com.elrevia.velbero.audit.plugin
{
	public class BAAS : com.elrevia.velbero.audit.impl.AuditRuleImpl {

		public BAAS() : base(3) {
		}

		public override void visitConditionalExpression(AptConditionalExpression expr) {
			if (expr.getTrueExpression().Equals(expr.getFalseExpression()))
				message(expr, "AuditBAAS.1", null);
		}

		public override void visitIfStatement(AptIfStatement stmt) {
			if (stmt.getThenStatement() != null && stmt.getThenStatement().Equals(stmt.getElseStatement()))
				message(stmt, "AuditBAAS.2", null);
		}
	}
} /* com.elrevia.velbero.audit.plugin */
