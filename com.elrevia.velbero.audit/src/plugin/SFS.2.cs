/*
 * Flags loops of kind 10 whose loop variables, taken from the initializers, are never referenced
 * by the update statements, and optionally not by the condition either. visitLoopStatement first
 * collects the iterator declarations. It then feeds the condition and each update expression to a
 * single RefFinder, whose fFound flag records whether any visited variable access resolves to one
 * of those declarations.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core;

namespace com.elrevia.velbero.audit.plugin
{
    public class SFS : AuditRule {
        /// <summary>
        /// Set from the check-condition parameter; while false, the condition is never inspected
        /// and AuditSFS.1 cannot be issued.
        /// </summary>
        private bool fCheckCondition = false;

        public SFS() : base(1) {
        }

        public override void setParameters(IParameterRegistry registry) {
            fCheckCondition = registry.getBooleanValue("check-condition", false);
        }

        public override void visitLoopStatement(AptLoopStatement forStmt) {
            if (forStmt.getKind() != 10)
                return;
            
            AptExpression cond = forStmt.getCondition();
            AptStatement[] inits = forStmt.getInitializers();
            AptStatement[] updtates = forStmt.getUpdateStatements();
            
            AptDeclaration[] iterators = null;

            // With no initializer, or with neither updates nor a condition, there is nothing to
            // compare, so the loop is skipped.
            if (inits.Length == 0 || (updtates.Length == 0 && cond == null)) 
                return;

            // A single declaration statement supplies all its declared variables, e.g. two names
            // declared together both count as iterators.
            if (inits.Length == 1) {
                AptStatement init = inits[0];
                if (init is AptDeclarationStatement) {
                    iterators = ((AptDeclarationStatement)init).getDeclarations();
                }
            }

            // Otherwise every initializer must be an expression statement holding an assignment,
            // and its left operand's declaration becomes one iterator; any other initializer ends
            // the check without a message.
            if (iterators == null) {
                iterators = new AptDeclaration[inits.Length];
                for (int i = 0; i < inits.Length; ++i) {
                    if (inits[i] is AptExpressionStatement) {
                        AptExpression expr = ((AptExpressionStatement)inits[i]).getExpression();
                        if (expr is AptAssignmentExpression) {
                            AptExpression lhs = ((AptBinaryExpression)(AptAssignmentExpression)expr).getLeftOperand();
                            iterators[i] = lhs.getReferencedDeclaration();
                            continue;
                        }
                    }
                    // Don't warn if we are not sure about the loop initializtion
                    return;
                }
            }

            RefFinder f = new RefFinder(iterators);
            // The condition is checked first. If it mentions no iterator, AuditSFS.1 is reported
            // and the updates are never examined. fFound is cleared afterwards because the same
            // finder is reused for the updates.
            if (fCheckCondition && cond != null) {
                cond.visit(new AptRecursiveVisitor(f));
                if (!f.fFound) {
                    message(forStmt, "AuditSFS.1", null);
                    return;
                }
                f.fFound = false;
            }
            // Updates that are not expression statements are skipped. The first update that refers
            // to an iterator suppresses the message, so AuditSFS.2 means none did. A loop with no
            // updates gets no message here.
            if (updtates.Length != 0) {
                for (int i = 0; i < updtates.Length; ++i) {
                    if (updtates[i] is AptExpressionStatement) {
                        AptExpression expr = ((AptExpressionStatement)updtates[i]).getExpression();
                        expr.visit(new AptRecursiveVisitor(f));
                        if (f.fFound)
                            return;
                    }
                }
                message(forStmt, "AuditSFS.2", null);
            }       
        }
        
        /// <summary>
        /// Sets fFound when a variable access resolves, by reference identity, to one of the given
        /// declarations; it never clears fFound itself.
        /// </summary>
        private class RefFinder : AptVisitor {
            public RefFinder(AptDeclaration[] iterators) {
                fIterators = iterators;
            }
                
            public override void visitVariableAccessExpression(AptVariableAccessExpression @ref) {
                AptDeclaration d = @ref.getReferencedDeclaration();
                for (int i = 0; i < fIterators.Length; ++i) {
                    if (fIterators[i] == d) {
                        fFound = true;
                        break;
                    }
                }
            }
            
            private AptDeclaration[]        fIterators;   
            public bool                     fFound = false;
        }
    }
}
