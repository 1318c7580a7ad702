/*
 * Checks calls to monitor wait and notify methods (Object.wait/notify/notifyAll for Java,
 * Monitor.Wait/Pulse/PulseAll for C#) against the locks held when they run.
 * visitMethodCallExpression works on the syntax tree. It flags a call on an object other than this
 * when no enclosing synchronized statement locks that same expression. analyzeMethod relies on
 * MethodDesc data from the lock analysis, which is why requiresResourceLockAnalysis returns true.
 * It reports calls made while holding several different monitors or none.
 */
namespace com.elrevia.velbero.audit.sync {
    using System;
    using com.elrevia.velbero.apt;

    public class IMU : AuditRule {
        public IMU() : base(INTEGRITY) {
        }

        public override bool requiresResourceLockAnalysis() { 
            return true;
        }

        /// <summary>
        /// The language decides which class and method names count. A null method, or one with no
        /// declaring class, gives false.
        /// </summary>
        static bool isWaitOrNotifyMethod(AptMethod method) { 
            if (method != null) { 
                string name = ((AptDeclaration)method).getName(); 
                AptClass cls = ((AptObject)method).getDeclaringClass();
                if (cls != null) { 
                     string clsName = ((AptDeclaration)cls).getQualifiedName();
                     if (((AptObject)method).getLanguage() == AptObject.LANGUAGE_JAVA
                         ? (clsName.Equals("java.lang.Object")
                            && ("wait".Equals(name) 
                                || "notify".Equals(name)
                                || "notifyAll".Equals(name)))
                         : (clsName.Equals("System.Threading.Monitor")
                            && ("Wait".Equals(name)
                                || "Pulse".Equals(name)
                                || "PulseAll".Equals(name)))) {
                        return true;
                     }
                }
            }
            return false;
        }
        public override void visitMethodCallExpression(AptMethodCallExpression call) { 
            AptMethod method = call.getMethod();
            if (isWaitOrNotifyMethod(method)) {                 
                AptObject obj = null;
                // The monitor object is the Java call's target or the sole argument of a C# call.
                // C# calls with any other argument count, and Java calls with no target, are
                // skipped.
                if (((AptObject)call).getLanguage() == AptObject.LANGUAGE_JAVA) {
                    obj = call.getTarget();
                } else if (call.getArguments().Length == 1) { // C#
                    obj = call.getArguments()[0];
                }
                if (obj != null) { // if target is defined
                    // Strips one cast, so (Object)lock can match synchronized(lock).
                    if (obj.getKind() == Const.AST_CastExpression) {
                        obj = ((AptCastExpression)obj).getOperand();
                    }
                    if (obj.getKind() != Const.AST_ThisExpression) { 
                        // Climbs every enclosing node. If any synchronized statement's expression
                        // equals obj, the lock is held and nothing is reported.
                        for (AptObject parent = call; (parent = parent.getParent()) != null; ) { 
                            if (parent is AptSynchronizedStatement) { 
                                AptSynchronizedStatement syncStat = (AptSynchronizedStatement)parent;
                                if (syncStat.getExpression().Equals(obj)) { 
                                    return; // wait or notify appeared inside synchronized statement
                                }
                            }
                        }
                        this.message(call, "AuditIMU.3", new object[]{((AptDeclaration)method).getQualifiedName()});
                    }
                }
            }
        }
        public override void analyzeMethod(AptMethod method) { 
            MethodDesc m = (MethodDesc)((AptDeclaration)method)
                                      .getAuditData(
                                        java.lang.Class.FromType(typeof(MethodDesc)));
            // Methods without lock-analysis data are skipped.
            if (m != null) { 
                for (CalleeDesc callee = m.callees; callee != null; callee = callee.next) { 
                    if (isWaitOrNotifyMethod(callee.method.method)) { 
                        // nLocks starts as the number of monitors held at this call site.
                        int nLocks = callee.monitors.Length;
                        // With one monitor held, look at every context in which the callee was
                        // reached. Any context holding more than one monitor, or a different
                        // single monitor, raises nLocks to 2, while contexts with no monitors
                        // change nothing.
                        if (nLocks == 1) { 
                            // check all calls if the same monitor is locked each time
                            CallContext cc = callee.method.proceededStates;
                            while (cc != null) { 
                                if (cc.monitors.Length > 1) { 
                                    nLocks = 2;
                                    break;
                                } else if (cc.monitors.Length == 1 && cc.monitors[0] != callee.monitors[0]) { 
                                    nLocks = 2;
                                    break;
                                }
                                cc = cc.next;
                            }
                        }                            
                        // Exactly one monitor gives no message. The message names the calling
                        // method, not the callee.
                        if (nLocks > 1) { 
                            this.message(callee.callExpr, "AuditIMU.1", new object[]{((AptDeclaration)method).getQualifiedName()});
                        } else if (nLocks == 0) { 
                            this.message(callee.callExpr, "AuditIMU.2", new object[]{((AptDeclaration)method).getQualifiedName()});
                        }
                    }
                }
            }
        }    
    }
}
