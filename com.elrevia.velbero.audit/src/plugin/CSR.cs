/*
 * Reports reachable comparisons whose outcome is already fixed. An equals or Equals call with a
 * target and one argument is flagged when the target and argument are the same side-effect-free
 * expression, or when both have constant value domains. Binary expressions of six kinds are
 * flagged when their own domain is constant. Both paths use the same message key.
 */
using com.elrevia.velbero;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.dataflow.values;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using System;

namespace com.elrevia.velbero.audit.plugin {
    public class CSR : AuditRuleImpl {
        public CSR() : base(4098) { }

        public override void visitMethodCallExpression(AptMethodCallExpression call) {
            if (!call.isReachable())
                return;

            AptMethod method = call.getMethod();

                if (method == null)
                    return;

            string name = method.getName();

                if (!StringImpl.equals("equals", name) && !StringImpl.equals("Equals", name))
                    return;

            AptExpression[] aptExpressions = call.getArguments();
            AptExpression aptExpression1 = call.getTarget();

                if (aptExpression1 == null || aptExpressions.Length != 1)
                    return;

            AptExpression aptExpression2 = aptExpressions[0];

                // An argument of kind 145 is treated as a cast and unwrapped, so x.equals((T) x)
                // still matches its target.
                if (aptExpression2.getKind() == AptObject.IMPLICIT_CAST_EXPRESSION)
                    aptExpression2 = ((AptUnaryExpression) (AptCastExpression) aptExpression2).getOperand();

                // A target with side effects is not reported on this branch even when it equals
                // the argument, but it still falls through to the constant-domain test below.
                if (((AptObject) aptExpression1).Equals((object)aptExpression2) && !aptExpression1.hasSideEffect()) {
                    this.message((AptObject) call, "AuditCSR.1", (object[])null);
                } else {
                    AptValueDomain domain = aptExpression1.getDomain();
                    // This domain comes from the original argument, before any cast was stripped.
                    AptValueDomain aptValueDomain = aptExpressions[0].getDomain();

                        if (domain.isConstant() && aptValueDomain.isConstant())
                            this.message((AptObject) call, "AuditCSR.1", (object[])null);
                }
        }

        public override void visitBinaryExpression(AptBinaryExpression expr) {
            AptValueDomain domain = expr.getDomain();

                if (!expr.isReachable() || !domain.isConstant())
                    return;

                switch (expr.getKind()) {
                case AptObject.LT_EXPRESSION:
                case AptObject.GT_EXPRESSION:
                case AptObject.LE_EXPRESSION:
                case AptObject.GE_EXPRESSION:
                case AptObject.EQ_EXPRESSION:
                case AptObject.NE_EXPRESSION:
                    this.message((AptObject) expr, "AuditCSR.1", (object[])null);
                    break;
                }
        }
    }
}
