using System;
using IAuditMessage=com.elrevia.velbero.core.plugin.audit.IAuditMessage;
using AptExpression=com.elrevia.velbero.apt.AptExpression;
using AptObject=com.elrevia.velbero.apt.AptObject;
using AptType=com.elrevia.velbero.apt.AptType;
using AptDeclaration=com.elrevia.velbero.apt.AptDeclaration;
using AptUnaryExpression=com.elrevia.velbero.apt.AptUnaryExpression;
using AptCastExpression=com.elrevia.velbero.apt.AptCastExpression;

namespace com.elrevia.velbero.audit.plugin
{
    /// <summary> 
    /// Enum additions require recompiles of all code. 
    /// An audit rule for identifying ints that are being used to represent an enumeration.
    /// </summary>
    public class UFAET : AuditRule
    {
        public UFAET() : base(EXPRESSION) {}

        public override void visitCastExpression(AptCastExpression expr)
        {
            // Only casts from an enum to an integer type count, and only in the contexts that
            // localCheck accepts.
            if (expr.getType().isIntegerType() && expr.getOperand().getType().isEnum() &&
                localCheck(expr.getParent()))
            {
                // The message goes on the enum declaration, not on the cast, so every flagged cast
                // of one enum lands on the same declaration.
                AptDeclaration decl = expr.getOperand().getType().getReferencedDeclaration();
                if (decl != null)
                    message(decl, "AuditUFAET.1", null);
            }
        }
    
        // purpose - check whether the cast appears in a context in which it is flagged
        private static bool localCheck(AptObject expr)
        {
            // The kind codes are compared as bare numbers; any parent kind not listed means no
            // report.
            switch (expr.getKind())
            {
                case 53:
                case 83:
                case 55:
                case 54:
                case 38:
                case 40:
                case 39:
                    return true;
            }
            return false;
        }
    }
}
