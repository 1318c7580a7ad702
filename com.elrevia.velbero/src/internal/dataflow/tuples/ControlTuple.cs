/*
 * Shared base for steps that may pass control to other tuples. targets() and getTarget() hand out
 * the target array directly, and printBrief lists each target's tuple id after the base
 * description. Such steps never report themselves as jump targets here, and they yield no result
 * variable or value.
 */
namespace com.elrevia.velbero.@internal.dataflow.tuples {
    
    
    /// <summary> <code>ControlTuple</code> class implements common functionality
    /// of all kinds of "branching" fla tuples, whose execution may cause
    /// transfer of control to some other tuple.
    ///
    /// IF and GOTO tuples, and others, are subclasses of <code>ControlTuple</code>
    ///
    /// </summary>
    /// <seealso cref="IFTuple">
    /// </seealso>
    /// <seealso cref="GotoTuple">
    /// </seealso>
    ///
    public abstract class ControlTuple : Tuple {
        [com.ms.vjsharp.cor.JavaFlags(4)]
        public com.elrevia.velbero.dataflow.flowgraph.ITuple[] target;
        
        public override bool  transfersControl() {
            return true;
        }
        
        public override bool  isTarget() {
            return false;
        }
        
        public override com.elrevia.velbero.dataflow.flowgraph.ITuple[] targets() {
            return target;
        }
        
        /// <summary>
        /// Indexes the array directly, so a null array or an out-of-range number throws.
        /// </summary>
        public override com.elrevia.velbero.dataflow.flowgraph.ITuple getTarget(int targetNumber) {
            return target[targetNumber];
        }
        
        public override com.elrevia.velbero.dataflow.flowgraph.IVar result() {
            return null;
        }
        
        public override com.elrevia.velbero.dataflow.values.AptValueDomain resultValue() {
            return null;
        }
        
        public override string printBrief() {
            java.lang.StringBuffer sb = new java.lang.StringBuffer();
            sb.append(base.printBrief());
            // With no target array, only the base text is printed.
            if (target != null) {
                sb.append("Targets: ");
                for (int i = 0; i < target.Length; i++) {
                    if (i != 0)
                        sb.append(", ");
                    // A missing target is marked with its index so that a broken graph shows up in
                    // the dump.
                    if (target[i] != null)
                        sb.append(target[i].getTupleId());
                    else
                        sb.append(new java.lang.StringBuffer().append("########### NULL TARGET ").append(i).append("!!!!\n").ToString());
                }
                sb.append("\n");
            }
            return sb.ToString();
        }
        
        [com.ms.vjsharp.cor.JavaFlags(4)]
        public ControlTuple(com.elrevia.velbero.dataflow.flowgraph.ITuple prevTuple, com.elrevia.velbero.apt.AptObject associatedObject) : base(prevTuple, associatedObject) {
        }
    }
}
