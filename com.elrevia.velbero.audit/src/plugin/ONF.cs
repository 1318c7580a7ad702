/*
 * Finds methods that are called inside a finally block and also called elsewhere right after
 * statements that may throw. During traversal, visitMethodCallExpression keeps one MethodUse per
 * called method in that method's audit data. The record holds the first finally-call position and
 * every qualifying outside position, and it is pushed onto finallyList the first time it gains a
 * finally position. analyzeModel must run after all calls are visited; it walks finallyList and
 * reports a finally position with its outside positions attached.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.core.audit;
using com.elrevia.velbero.util;

namespace com.elrevia.velbero.audit.plugin
{
    /// <summary>
    /// Method called in a finally block is also called outside it after code that may throw
    /// </summary>
    public class ONF : AuditRuleImpl
    {
        /// <summary>
        /// AuditData section
        /// </summary>
        public class MethodUse : AptAuditData
        {
            /// <summary>
            /// Links records in finallyList, newest first.
            /// </summary>
            public MethodUse next;
            /// <summary>
            /// Position of the first call seen inside a finally block; null while the method has
            /// only been seen outside one.
            /// </summary>
            public AptPosition insideFinally;
            /// <summary>
            /// Positions of outside-finally calls that follow code which may throw; created on the
            /// first such call.
            /// </summary>
            public SafeArrayList outsideFinally;
        }

        /// <summary>
        /// A record is pushed only while its insideFinally is still null, so each record appears in
        /// this list at most once.
        /// </summary>
        private MethodUse finallyList;

        public ONF() : base(EXPRESSION_GRP | DECLARATION_GRP)
        {
        }

        public override void analyzeModel(AptModel model)
        {
            for (MethodUse current = finallyList; current != null; current = current.next)
            {
                if (current.outsideFinally != null)
                {
                    // Counts down from the last position. The body runs only if the list is
                    // non-empty, and the inner loop then attaches every outside position, highest
                    // index first.
                    for (int i = current.outsideFinally.size(); --i >= 0; )
                    {
                        // message may return null, in which case no sub-messages are attached.
                        IAuditMessage msg = message(current.insideFinally, "AuditONF.1", null);
                        if (msg != null)
                        {
                            for (; i >= 0; --i)
                                message(msg, (AptPosition)current.outsideFinally.get(i), "AuditONF.2", null);
                        }
                        break;
                    }
                }
            }
            finallyList = null;
        }

        /// <summary>
        /// Only a call that is a whole expression statement can qualify; a call in any other
        /// placement returns false.
        /// </summary>
        private bool exceptionCanHappenBefore(AptMethodCallExpression expr)
        {
            AptObject up = expr.getParent();
            if (up is AptExpressionStatement)
            {
                AptObject st = up;
                up = up.getParent();
                // Inside a catch body, the statements before the call are checked first; if they
                // are clean, the search continues into the guarded try body.
                if (up != null && up.getParent() is AptCatchClause)
                {
                    // Во фразе catch можно вызывать исключения
                    AptCatchClause ctch = (AptCatchClause)up.getParent();
                    AptStatement[] st2 = ctch.getBody().getStatements();
                    // This loop has no length bound and relies on st being one of the catch body's
                    // statements.
                    for (int i = 0; st2[i] != st; i++)
                    {
                        AptStatement preStat = st2[i];
                        // A nested try with catch clauses is skipped along with its exceptions;
                        // any other earlier statement with a non-empty getExceptions result
                        // counts.
                        if (preStat.getKind() == AptObject.TRY_STATEMENT &&
                            ((AptTryStatement)preStat).getCatchClauses().Length > 0)
                            continue;
                        AptClass[] ex = preStat.getExceptions();
                        if (ex.Length > 0)
                            return true;
                    }
                    up = ctch.getParent();
                    if (up is AptTryStatement)
                        up = ((AptTryStatement)up).getBody();
                    else
                        return false;
                }
                if (up is AptCompoundStatement)
                {
                    AptStatement[] st2 = ((AptCompoundStatement)up).getStatements();
                    // When the search comes from a catch clause, st is not in the try body, so the
                    // length bound makes the whole body get scanned.
                    for (int i = 0; i < st2.Length && st2[i] != st; i++)
                    {
                        AptStatement preStat = st2[i];
                        if ((preStat.getKind() == AptObject.TRY_STATEMENT
                             && ((AptTryStatement)preStat).getCatchClauses().Length > 0))
                            continue;
                        AptClass[] ex = preStat.getExceptions();
                        if (ex.Length > 0)
                            return true;
                    }
                }
            }
            return false;
        }
        
        public override void visitMethodCallExpression(AptMethodCallExpression expr)
        {
            AptObject up = expr;
            bool inFinallyStatement = false;
            // Walks up to the enclosing method, noting whether any finally clause lies in between;
            // a call outside any method records nothing.
            while ((up = up.getParent()) != null)
            {
                if (up is AptFinallyClause) inFinallyStatement = true;
                if (up is AptMethod)
                {
                    AptMethod mth = expr.getMethod();
                    if (mth != null)
                    {
                        // Audit data is looked up by the MethodUse class on the called method, so
                        // all call sites of one method share a single record.
                        MethodUse use = (MethodUse)mth.getAuditData(java.lang.Class.FromType(typeof(MethodUse)));
                        if (use != null)
                        {
                            if (inFinallyStatement)
                            {
                                // Later finally calls keep the first position and do not push the
                                // record again.
                                if (use.insideFinally == null)
                                {
                                    use.insideFinally = expr.getPosition();
                                    use.next = finallyList;
                                    finallyList = use;
                                }
                            }
                            else
                            {
                                if (exceptionCanHappenBefore(expr))
                                {
                                    if (use.outsideFinally == null)
                                        use.outsideFinally = new SafeArrayList();
                                    use.outsideFinally.add(expr.getPosition());
                                }
                            }
                        }
                        else
                        {
                            if (inFinallyStatement)
                            {
                                use = new MethodUse();
                                use.insideFinally = expr.getPosition();
                                use.next = finallyList;
                                finallyList = use;
                                mth.setAuditData(use);
                            }
                            else
                            {
                                // Outside calls not preceded by possibly-throwing code create no
                                // record.
                                if (exceptionCanHappenBefore(expr))
                                {
                                    use = new MethodUse();
                                    use.outsideFinally = new SafeArrayList();
                                    use.outsideFinally.add(expr.getPosition());
                                    mth.setAuditData(use);
                                }
                            }
                        }
                    }
                    return;
                }
            }
        }
    }
}
