/*
 * Warns when a call whose name suggests adding or removing targets the collection that an
 * enclosing foreach is enumerating. For each call with a target, the parent chain is walked up to
 * the enclosing method. The first foreach whose enumerated expression Equals the call's target
 * decides the outcome.
 */
using System;
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.apt;

namespace com.elrevia.velbero.audit.plugin
{
    public class MCE : AuditRuleImpl
    {
        public MCE() : base(EXPRESSION_GRP)
        { }

        public override void visitMethodCallExpression(com.elrevia.velbero.apt.AptMethodCallExpression expr)
        {
            AptMethod currentMethod = expr.getDeclaringMethod();
            AptExpression target = expr.getTarget();
            if (currentMethod != null && target != null)
            {
                AptObject p = expr;
                while ((p = p.getParent()) !=  currentMethod)
                    if (p is AptForeachStatement)
                    {
                        AptExpression enumerable = ((AptForeachStatement) p).getEnumerableCollection();
                        if (target.Equals(enumerable))
                        {
                            AptMethod met = expr.getMethod();
                            if (met != null) {
                                String name = met.getName();
                                // Matching is by substring, so names such as RemoveAt, AddRange or
                                // InsertBefore also match.
                                if (name.IndexOf("Remove") >= 0 || name.IndexOf("Delete") >= 0
                                    || name.IndexOf("Insert") >= 0 || name.IndexOf("Add") >= 0)
                                    message(expr, "AuditMCE.1", new Object[] { met });
                            }
                            return;   // Only analyze last enumeration statement
                        }
                    }
            }
        }
    }
}
