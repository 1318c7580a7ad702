/*
 * Records one call site: the called method, the class context of the call, I_ attribute flags, the
 * call position and the monitors held. Call sites are chained through next.
 */
namespace com.elrevia.velbero.audit.sync {
    using com.elrevia.velbero.apt;

    public class CalleeDesc {
        public const int I_SELF             = 0x01; // this.method(...)
        public const int I_SYNCHRONIZED     = 0x02; // in synchronized context
        public const int I_WAIT_DEADLOCK    = 0x04; // waiting of already locked monitor
        public const int I_SPECIAL          = 0x08; // super.method(), this(...)
        
        public ClassDesc selfClass;
        public MethodDesc method;
        public int attr;
        public CalleeDesc next;
        public AptPosition callExpr;
        public GraphVertex[] monitors;

        public CalleeDesc(CalleeDesc next, ClassDesc selfClass, MethodDesc method,
                         int attr, AptPosition callExpr, VertexList monitors)
        {
            this.next = next;
            this.selfClass = selfClass;
            this.method = method;
            this.attr = attr;
            this.callExpr = callExpr;
            this.monitors = monitors.toArray();
        }

        /// <summary>
        /// Reuses inv's flags, position and the very same monitors array, but with a different
        /// selfClass and method.
        /// </summary>
        public CalleeDesc(CalleeDesc next, ClassDesc selfClass, MethodDesc method, CalleeDesc inv) {
            this.next     = next;
            this.selfClass = selfClass;
            this.method   = method;
            this.attr     = inv.attr;
            this.callExpr = inv.callExpr;
            this.monitors = inv.monitors;
        }
        /// <summary>
        /// Leaves every other field at its default, so monitors is null and attr is 0.
        /// </summary>
        public CalleeDesc(MethodDesc method){ 
            this.method = method;
        }
    }
}
