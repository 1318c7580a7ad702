namespace com.elrevia.velbero.@internal.dataflow.tuples {
    using AptValueDomain = com.elrevia.velbero.dataflow.values.AptValueDomain;
    using AptObject = com.elrevia.velbero.apt.AptObject;
    using IVar = com.elrevia.velbero.dataflow.flowgraph.IVar;
    using ITuple = com.elrevia.velbero.dataflow.flowgraph.ITuple;
    using ConstraintCollection = com.elrevia.velbero.@internal.dataflow.flowgraph.ConstraintCollection;

    /// <summary>
    /// Pseudo-tuple representing a label.
    /// </summary>
    public class LabelTuple : Tuple {
        private LabelTuple redirection;

        /// <summary>
        /// Returns whether we need to propagate to jump targets.
        /// </summary>
        public override bool isTarget() {
            // A label needs propagation to it as a jump target only while it is in use.
            return isUsed();
        }

        /// <summary>
        /// Labels don't transfer control - though you could think they do, since
        /// they are jump targets and as such, do a sort of reverse control flow.
        /// </summary>
        public override bool transfersControl() {
            return false;
        }

        public override ITuple[] targets() {
            // A label has no targets, so callers get null here and from getTarget, not an empty
            // array.
            return null;
        }

        public override ITuple getTarget(int targetNumber) {
            return null;
        }

        public override IVar result() {
            // A label defines no variable, so result and resultValue are always null.
            return null;
        }

        public override AptValueDomain resultValue() {
            return null;
        }

        /// <summary>
        /// Returns the mnemonic for 'LABEL'.
        /// </summary>
        public override System.String mnemo() {
            return "LABEL";
        }

        /// <summary>
        /// If this tuple was eliminated as unnecessary, return its redirection, i.e.
        /// the tuple that effectively replaced it. May return null.
        /// </summary>
        public LabelTuple getRedirection() {
            return redirection;
        }

        public virtual void setRedirection(LabelTuple t) {
            redirection = t;
        }

        /// <summary>
        /// Labels to not define any values.
        /// </summary>
        public override void propagateValues() {
        }

        /// <summary>
        /// Mark the block beginning with the tuple after the label a reachable.
        /// </summary>
        public override void markReachableBlocks() {
            // The block that starts after the label is marked reachable. A label with no next
            // tuple marks nothing.
            ITuple after = getNext();
            if (after != null) {
                after.basicBlock().setAsReachable();
            }
        }

        public override System.Int32 getCode() {
            return 40;
        }

        /// <summary>
        /// Create a pseudo-tuple for a label.
        /// </summary>
        public LabelTuple(ITuple prevTuple, AptObject associatedObject) : base(prevTuple, associatedObject) {
        }
    }
}
