/*
 * Reports the first statement of each run of unreachable statements, using the reachability given
 * by data-flow analysis. Every reachable statement sets fWarn, and a report clears it, so later
 * unreachable statements stay silent until a reachable one is visited again. Compound, empty and
 * declaration statements are ignored. badParent exempts statements inside a finally clause, or
 * inside a catch clause that has no parameter or catches one of four broad types.
 */
using com.elrevia.velbero.apt;

namespace com.elrevia.velbero.audit.plugin
{
    public class SU : AuditRule {
        public SU() : base(1) {
        }

        public override bool requiresDataFlowAnalysis() {
            return true;
        }

        public override bool isDatafloawPathIndedependent() {
            return true;
        }

        private bool badParent(AptStatement stmt) {
            AptObject p;
            // Walks up the parent chain, keeping the child o so that a finally clause can be
            // recognised as the child of its try statement.
            for(AptObject o = stmt; (p = o.getParent()) != null;o = p) {
                if (p is AptCatchClause) {
                    AptVariable v = ((AptCatchClause)p).getParameter();

                    if (v == null)
                        return true;

                    // An unresolved catch type is skipped and the walk continues outward, so an
                    // enclosing catch or finally can still exempt the statement.
                    AptDeclaration d = v.getType().getReferencedClass();
                    // AST contains errors: not trigger extra warning
                    if (d == null)
                        continue;

                    string fn = d.getQualifiedName();
                    if ("System.Exception".Equals(fn) || "java.lang.Throwable".Equals(fn) || "java.lang.RuntimeException".Equals(fn) || "java.lang.Error".Equals(fn))
                        return true;
                }
                else if ((p is AptTryStatement) &&
                         (((AptTryStatement)p).getFinallyClause() == o))
                    return true;
            }
            return false;
        }
        
        public override void visitStatement(AptStatement stmt) {
            if (stmt.isReachable()) {
                fWarn = true;
            }
            else if (!(stmt is AptCompoundStatement) &&
                     !(stmt is AptEmptyStatement) &&
                     !(stmt is AptDeclarationStatement) &&
                     !badParent(stmt))
            {
                if (fWarn) {
                    message(stmt, "AuditSU.1", null);
                    fWarn = false;
                }
            }
        }
        
        private bool        fWarn = false;
    }
}
