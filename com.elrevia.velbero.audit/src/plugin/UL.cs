/*
 * Reports literals of four kinds whose suffix is a lowercase 'l' and attaches the
 * fixLongLiteralExpression autofix.
 */
using System;

namespace com.elrevia.velbero.audit.plugin
{

    using AptLiteralExpression = com.elrevia.velbero.apt.AptLiteralExpression;
    using IAuditMessage = com.elrevia.velbero.core.audit.IAuditMessage;
    using RefactoringAutofixFactory = com.elrevia.velbero.core.misc.audit.RefactoringAutofixFactory;
    using AuditRuleImpl = com.elrevia.velbero.audit.impl.AuditRuleImpl;

    public class UL : AuditRuleImpl
    {
        public UL() : base(2)
        {
        }
        public override void visitLiteralExpression(AptLiteralExpression expr)
        {
            if (expr.getKind() != com.elrevia.velbero.apt.AptObject.LONG_LITERAL_EXPRESSION && expr.getKind() != com.elrevia.velbero.apt.AptObject.INT_LITERAL_EXPRESSION && expr.getKind() != com.elrevia.velbero.apt.AptObject.FLOAT_LITERAL_EXPRESSION && expr.getKind() != com.elrevia.velbero.apt.AptObject.DOUBLE_LITERAL_EXPRESSION)
                return;
            System.String s = expr.getText();
            int p = s.LastIndexOf('l');
            // A missing 'l' gives -1, and an 'l' at index 0 has no preceding character, so both
            // cases return.
            if (p <= 0)
                return;
            char c = s[p - 1];
            // Example: "10l" has 'l' at index 2 with '0' before it, so it is reported; "10L" has
            // no lowercase 'l' and is skipped.
            if (!System.Char.IsDigit(c) && c != '.')
                return;

            IAuditMessage msg = message(expr, "AuditUL.1", null);
            if (msg != null)
                RefactoringAutofixFactory.fixLongLiteralExpression(msg, getAutoFixName(msg), expr);
        }
    }
}
