/*
 * Reports reads with arguments from input streams obtained from sockets, and socket creation in a
 * model that never calls setTcpNoDelay. Assigning a Socket.getInputStream result tags the
 * receiving declaration with a SocketInputStream marker. A read call is flagged only if its
 * target's declaration already carries that marker when the read is visited. setTcpNoDelay and
 * socket constructor calls are recorded as the model is walked, and analyzeModel checks them once
 * at the end.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.util;

namespace com.elrevia.velbero.audit.plugin
{
    public class SIOP : AuditRule {
        private SafeArrayList   fInputStream = new SafeArrayList();
        private bool            fTcpNoDelay = false;
        /// <summary>
        /// Only the most recently visited constructor call is kept, so at most one AuditSIOP.2 is
        /// issued per model.
        /// </summary>
        private AptMethodCallExpression fSocketAlloc;

        public SIOP() : base(6) {
        }

        public override void visitMethodCallExpression(AptMethodCallExpression call) {
            AptMethod method = (AptMethod)call.getReferencedDeclaration();

            if (method != null) {
                string mname = method.getQualifiedName();
                if ("java.io.InputStream.read".Equals(mname)) {
                    AptExpression[] args = call.getArguments();
                    if (args.Length > 0) {
                        AptObject parent = call.getParent();
                        if (parent != null) {
                            int kind = parent.getKind();
                            // Only reads whose parent has kind 19 or 60 are considered, and reads
                            // without arguments were already excluded.
                            if (kind == 19 || kind == 60) {
                                AptExpression target = call.getTarget();
                                if (target != null) {
                                    AptDeclaration def = target.getReferencedDeclaration();
                                    if (def != null && def.getAuditData(java.lang.Class.FromType(typeof(SocketInputStream))) != null)
                                        message(call, "AuditSIOP.1", null);
                                }
                            }
                        }
                    }
                }
                else if ("java.net.Socket.getInputStream".Equals(mname)) {
                    AptObject parent = call.getParent();
                    // Only a result that is the direct child of an assignment is tagged; e.g. one
                    // passed straight as an argument leaves nothing marked.
                    if (parent is AptAssignmentExpression) {
                        AptExpression lvalue = ((AptBinaryExpression)(AptAssignmentExpression)parent).getLeftOperand();
                        AptDeclaration def = lvalue.getReferencedDeclaration();
                        if (def != null)
                            def.setAuditData(new SocketInputStream());
                    }
                }
                else if ("java.net.Socket.setTcpNoDelay".Equals(mname)) {
                    // Never reset, so one call anywhere in the model suppresses AuditSIOP.2 for
                    // every socket.
                    fTcpNoDelay = true;
                }
                else if ("java.net.Socket.Socket".Equals(mname)) {
                    fSocketAlloc = call;
                }
            }
        }
        
        public override void analyzeModel(AptModel model) {
            if (!fTcpNoDelay && fSocketAlloc != null) 
                message(fSocketAlloc, "AuditSIOP.2", null);
        
        }

        /// <summary>
        /// Marker type: only its presence as audit data on a declaration is tested.
        /// </summary>
        public class SocketInputStream : AptAuditData {}
    }
}
