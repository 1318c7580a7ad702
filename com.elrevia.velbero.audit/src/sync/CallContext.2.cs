/*
 * Describes a chain of calls together with the set of monitors held along it, so two states can be
 * compared by their held locks. Each context points to its caller context through up and to a
 * sibling through breadthFirst. Its hash is the XOR of its monitors' hash codes, computed once at
 * construction.
 */
namespace com.elrevia.velbero.audit.sync {
    using com.elrevia.velbero.apt;

    public class CallContext {
        public CallContext next;
        public CallContext breadthFirst;
        public CallContext up;
        public CalleeDesc  inv;
        public GraphVertex[]  monitors;
        private int hash;
       
        /// <summary>
        /// Shared roots with no monitors, no invocation and hash 0. Their null inv is what ends
        /// walks up the up chain.
        /// </summary>
        public static CallContext entryPoint = new CallContext();
        public static CallContext synchronizedEnter = new CallContext();

        /// <summary>
        /// The hash is compared first as a cheap reject. The invocation matters only when
        /// LockAnalyzer.reportAllLoops is set, and the monitors must match by reference in the same
        /// order.
        /// </summary>
        public virtual bool equalState(CallContext cc) {
            if (hash != cc.hash ||
                LockAnalyzer.reportAllLoops && inv != cc.inv ||
                monitors.Length != cc.monitors.Length) { 
                return false;
            }
            for (int i = monitors.Length; --i >= 0; ) { 
                if (monitors[i] != cc.monitors[i]) { 
                    return false;
                }
            }
            return true;
        }
        public CallContext() {
            monitors = new GraphVertex[0];
        }
        public override int GetHashCode() {
            return hash;
        }
        /// <summary>
        /// The new set is the parent's monitors followed by each invocation monitor not already
        /// held, in invocation order. For parent [A, B] and invocation [B, C] the result is [A, B,
        /// C], with hash h(A)^h(B)^h(C). For invocation [B], the parent's array and hash are reused
        /// unchanged.
        /// </summary>
        public CallContext(CallContext parent, CallContext sibling, CalleeDesc invocation) {
            int parentLength = parent.monitors.Length;
            int newMonitors = parentLength;
            int i, j, invLength = invocation.monitors.Length;
            
            for (i = invLength; --i >= 0; ) { 
                for (j = parentLength; --j >= 0; ) { 
                    if (invocation.monitors[i] == parent.monitors[j]) { 
                        break;
                    }
                }
                if (j < 0) { 
                    newMonitors += 1;
                }
            }
            if (newMonitors == parentLength) { 
                monitors = parent.monitors;
                hash = parent.hash;
            } else { 
                // With no parent monitors, the invocation's own array object is used directly
                // rather than a new one.
                if (parentLength == 0) { 
                    monitors = invocation.monitors;
                } else { 
                    monitors = new GraphVertex[newMonitors];
                    for (j = parentLength; --j >= 0; ) { 
                        monitors[j] = parent.monitors[j];
                    }
                    for (i = 0; i < invLength; i++) { 
                        for (j = parent.monitors.Length; --j >= 0; ) { 
                            if (invocation.monitors[i] == parent.monitors[j]) { 
                                break;
                            }
                        }
                        if (j < 0) { 
                            monitors[parentLength++] = invocation.monitors[i];
                        }
                    }
                }
                for (i = monitors.Length; --i >= 0; ) {
                    hash ^= monitors[i].GetHashCode();
                }
            }
            up = parent;
            breadthFirst = sibling;
            inv = invocation;
        }
    }
}
