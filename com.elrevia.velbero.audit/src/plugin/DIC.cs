/*
 * Reports an explicit cast inside the then-branch of an if whose condition holds an instanceof
 * test, when the cast's operand equals the tested expression but the tested type cannot be
 * assigned to the cast's type. The three fields carry state between visits. An instanceof records
 * the enclosing if, type and expression, and an assignment to the tested expression clears it.
 * Results therefore depend on the order in which the visitor reaches these nodes.
 */
using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit;
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.core.audit;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.util;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;

namespace com.elrevia.velbero.audit.plugin{
    using AuditRuleImpl = com.elrevia.velbero.audit.impl.AuditRuleImpl;

    public class DIC : AuditRuleImpl {
        private AptExpression checkedExpr;
        private AptType checkedType;
        private AptIfStatement ifStmt;

        public DIC(): base(2) {}

        [JavaFlags(18)]
        private AptIfStatement getIfStatement(AptExpression cond) {
            AptObject p = cond;
            AptObject q;
            do {
                q = p.getParent();
                p = q;
            } while ((q != null) && (p.getKind() == AptObject.LAND_EXPRESSION));
            if (p is AptIfStatement)
                return (AptIfStatement) p;
            return null;
        }
        
        public override void  visitInstanceofExpression(AptInstanceofExpression iof) {
			DIC _dic = this;
            // ifStmt is replaced on every instanceof, but the type and expression are replaced
            // only when an enclosing if is found.
            ifStmt = _dic.getIfStatement(iof);
            if (ifStmt != null) {
                checkedType = iof.getCheckedType();
                checkedExpr = iof.getExpression();
            }
        }
        
        public override void  visitAssignmentExpression(AptAssignmentExpression asg) {
            if (((AptExpression) asg.getLeftOperand()).Equals(checkedExpr))
                checkedExpr = null;
        }
        
        public override void  visitCastExpression(AptCastExpression expr) {
            if (expr.isImplicitCast())return ;
            
			AptObject p = expr;
            AptObject q = p;
            
			// q trails one step behind p, so when p reaches the recorded if, q is the child the
			// walk came up through. The cast must lie inside that if's then statement.
			for (; (p = p.getParent()) != null; q = p)
				if ((p == ifStmt) && (q == ifStmt.getThenStatement()) && ((AptExpression) expr.getOperand()).Equals(checkedExpr)) {
					// A type of kind 400 is skipped. Example: if the tested type is String, a cast
					// to Integer is reported, while a cast to Object is not, because String is
					// assignable to Object.
					if ((checkedType != null) && (checkedType.getKind() != AptObject.BAD_TYPE) && !checkedType.isAssignableTo(expr.getType())) {
						IAuditMessage msg = message(expr, "AuditDIC.1", new Object[]{expr.getType()});
						if (msg != null)
						message(msg, checkedExpr, "AuditDIC.2", new Object[]{checkedType});
					}
                return ;
		    }
        }
    }
}
