namespace com.elrevia.velbero.@internal.dataflow.tuples {
    using AptObject = com.elrevia.velbero.apt.AptObject;
    using ITuple = com.elrevia.velbero.dataflow.flowgraph.ITuple;
    using BasicBlock = com.elrevia.velbero.@internal.dataflow.flowgraph.BasicBlock;

    /// <summary>
    /// Dataflow tuple representing 'goto'.
    /// </summary>
    public class GotoTuple : ControlTuple {
        /// <summary>
        /// Return the mnemonic.
        /// </summary>
        public override System.String mnemo() {
            return "GOTO";
        }

        /// <summary>
        /// Nothing to propagate.
        /// </summary>
        public override void propagateValues() {
        }

        /// <summary>
        /// Mark the block to which the GOTO can potentially jump as reachable.
        /// </summary>
        public override void markReachableBlocks() {
            // A goto built with a null target marks nothing as reachable.
            ITuple target0 = getTarget(0);
            if (target0 != null) {
                target0.basicBlock().setAsReachable();
            }
        }

        public override System.Int32 getCode() {
            return 44;
        }

        /// <summary>
        /// Create a dataflow tuple for 'goto' operator (control).
        /// </summary>
        public GotoTuple(ITuple targetTuple, ITuple prevTuple, AptObject assocObject) : base(prevTuple, assocObject) {
            // A goto has exactly one target, which getTarget(0) and markReachableBlocks read back.
            target = new ITuple[1];
            target[0] = targetTuple;
        }
    }
}
