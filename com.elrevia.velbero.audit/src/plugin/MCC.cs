/*
 * Reports methods that could be declared const because they never change their own object.
 * Visitors put the shared nonConstAccessFlag on the enclosing method when it assigns to,
 * increments or decrements a field of its own object. They also put it there when the method calls
 * a method that is not const, or is virtual, of its own class or of one reached through such a
 * field. analyzeMethod then reports every eligible method left unmarked, so all marks must be set
 * before it runs.
 */
using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.core.audit;
using com.elrevia.velbero.core.misc.audit;

namespace com.elrevia.velbero.audit.plugin
{
    public class MCC : AuditRuleImpl
    {
        public MCC() : base(EXPRESSION_GRP | DECLARATION_GRP)
        { }

        /// <summary>
        /// One shared instance serves as the mark; only its presence, looked up by type, matters.
        /// </summary>
        public static readonly MCC.NonConstAccess nonConstAccessFlag = new NonConstAccess();

        public class NonConstAccess : AptAuditData
        {}

        private void nonConstantAccess(AptExpression expr)
        {
            AptMethod met = expr.getDeclaringMethod();
            if (met != null)
                met.setAuditData(nonConstAccessFlag);
        }

        public override void visitAssignmentExpression(AptAssignmentExpression expr)
        {
            if (isSelfFieldAccess(expr.getLeftOperand()))
                nonConstantAccess(expr);
        }

        public override void visitUnaryExpression(AptUnaryExpression expr)
        {
            switch (expr.getKind())
            {
                case AptObject.PRE_INC_EXPRESSION :
                case AptObject.PRE_DEC_EXPRESSION :
                case AptObject.POST_INC_EXPRESSION :
                case AptObject.POST_DEC_EXPRESSION :
                    if (isSelfFieldAccess(expr.getOperand()))
                   nonConstantAccess(expr);
                    break;
            }
        }

        public override void visitMethodCallExpression(AptMethodCallExpression expr)
        {
            AptMethod refMet = expr.getMethod();
            if (refMet == null)
                return;
            AptClass refCls = refMet.getDeclaringClass();
            AptMethod met = expr.getDeclaringMethod();
            AptExpression target = expr.getTarget();
            // A call counts as an own-object call when its target is null or a null literal in a
            // class that is or derives from the callee's class, or when its target is itself a
            // self-field access. The mark is set only when the called method is not const or is
            // virtual.
            if (((target == null || target.getKind() == AptObject.NULL_LITERAL_EXPRESSION) &&
                isSelfComponentAccess(expr, refCls)) ||
                (target != null && isSelfFieldAccess(target)))
                if (met != null && (!refMet.isConst() || refMet.isVirtual()))
                {
                    met.setAuditData(nonConstAccessFlag);
                    return;
                }
        }

        private bool isSelfFieldAccess(AptExpression expr)
        {
            switch (expr.getKind())
            {
                case AptObject.FIELD_ACCESS_EXPRESSION:
                    AptVariable decl = ((AptVariableAccessExpression)expr).getVariable();
                    // Allow accesses to local fieds, but disallow static accesses
                    // or on mutable fields
                    if (decl == null || decl.isStatic() || decl.isMutable())
                        return false;
                    // With no base, as in plain x, the field must belong to the current class or a
                    // base of it. With a base, as in a.b, the base must be a non-pointer
                    // self-field access, so a field reached through a pointer does not count.
                    AptClass refCls = decl.getDeclaringClass();
                    AptExpression baseExpr = ((AptVariableAccessExpression)expr).getReference();
                    if (baseExpr == null || baseExpr.getKind() == AptObject.NULL_LITERAL_EXPRESSION)
                        return isSelfComponentAccess(expr, refCls);
                    else
                        return !baseExpr.getType().isPointer() && isSelfFieldAccess(baseExpr);
                // An element write such as arr[i] = v counts when arr itself is a self field.
                case AptObject.ARRAY_ACCESS_EXPRESSION:
                    return isSelfFieldAccess(((AptArrayAccessExpression)expr).getBase());
                default:
                    return false;
            }
        }

        private bool isSelfComponentAccess(AptExpression expr, AptClass owner)
        {
            AptClass current = expr.getDeclaringClass();
            return owner != null && current != null &&
                (owner == current || current.isDerivedFrom(owner));
        }

        public override void analyzeMethod(AptMethod method)
        {
            // Abstract methods, constructors, destructors, polymorphic methods and methods without
            // a declaring class are never reported.
            if (method.isAbstract() || method.isConstructor() || method.isDestructor() ||
                Util.isPolymorpic(method) || method.getDeclaringClass() == null)
                return; // NA
            if (method.getAuditData(java.lang.Class.FromType(typeof(NonConstAccess))) == null)
                createMessage(method, "AuditMCC.1");
        }

        private void createMessage(AptDeclaration decl, String msg)
        {
            message(decl, msg, new Object[] { decl });
        }
    }
}
