/*
 * Reports a method call that repeats an earlier equal call within the same top-level expression.
 * fCallSites is emptied whenever an expression whose parent is not an expression is visited, so
 * only calls inside one such expression are compared. Equality is whatever the HashMap key
 * comparison gives, and the message points at the first stored call.
 */
using com.elrevia.velbero.apt;
using java.util;

namespace com.elrevia.velbero.audit.plugin
{
    public class SRVLV : AuditRule {
        private HashMap fCallSites;

        public SRVLV() : base(2) {
            fCallSites = new HashMap();
        }

        public override void visitExpression(AptExpression expr)  {
            if (!(expr.getParent() is AptExpression))
                fCallSites.clear();

            if (expr is AptMethodCallExpression) {
                AptDeclaration d = ((AptMethodCallExpression)expr).getReferencedDeclaration();
                if (d != null && isLocalMethod(d)) {
                    AptObject m = (AptObject)fCallSites.get(expr);
                    if (m != null) {
                        message(m, "AuditSRVLV.1", null);
                    }
                    else {
                        fCallSites.put(expr, expr);
                    }
                }
            }
        }
        
        private static bool isLocalMethod(AptDeclaration m) {
            return true;
        }
    }
}
