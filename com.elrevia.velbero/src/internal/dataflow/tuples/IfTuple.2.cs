/*
 * Models a two-way conditional branch: target 0 is the branch taken when the condition holds and
 * target 1 is the other. propagateValues refreshes the condition's value, which
 * markReachableBlocks then uses to mark one or both target blocks reachable. computeConstraints
 * records what the condition implies in each arm. For a condition held in a temporary, it calls
 * the producing ExprTuple's constrain once with true and once with false. For other variables, it
 * records the boolean constant directly.
 */
namespace com.elrevia.velbero.@internal.dataflow.tuples {
    using AptValueDomain = com.elrevia.velbero.dataflow.values.AptValueDomain;
    using AptObject = com.elrevia.velbero.apt.AptObject;
    using IVal = com.elrevia.velbero.dataflow.flowgraph.IVal;
    using IVar = com.elrevia.velbero.dataflow.flowgraph.IVar;
    using ITuple = com.elrevia.velbero.dataflow.flowgraph.ITuple;
    using IBasicBlock = com.elrevia.velbero.dataflow.flowgraph.IBasicBlock;
    using AptBooleanConstant = com.elrevia.velbero.dataflow.values.AptBooleanConstant;
    using ITempVariable = com.elrevia.velbero.dataflow.flowgraph.ITempVariable;
    using BooleanConstant = com.elrevia.velbero.@internal.dataflow.values.BooleanConstant;
    using ConstraintCollection = com.elrevia.velbero.@internal.dataflow.flowgraph.ConstraintCollection;
    using ConstraintTable = com.elrevia.velbero.@internal.dataflow.flowgraph.ConstraintTable;
    using Var = com.elrevia.velbero.@internal.dataflow.flowgraph.Var;

    /// <summary>
    /// Dataflow tuple representing 'if'.
    /// </summary>
    public class IfTuple : ControlTuple {
        /// <summary>
        /// Return the mnemonic.
        /// </summary>
        public override System.String mnemo() {
            return "IF";
        }

        /// <summary>
        /// Nothing to propagate.
        /// </summary>
        public override void propagateValues() {
            // Only the condition value is refreshed; this tuple produces no result.
            updateOperandValue(0);
        }

        /// <summary>
        /// Compute constraints for both arms of an if statement.
        /// </summary>
        /// <param name="table">The constraint table under construction.</param>
        public override void computeConstraints(ConstraintTable table) {
            IBasicBlock thenBlock = target[0].basicBlock();
            IBasicBlock elseBlock = target[1].basicBlock();
            // When both targets lie in one block, the two arms cannot be told apart, so nothing is
            // recorded.
            if (thenBlock == elseBlock) {
                return;
            }
            IVal condVal = operand(0);
            // Only value kind 1, which the code casts to IVar, gets constraints; any other
            // condition leaves both arms unconstrained.
            if (condVal.getValueKind() == 1) {
                IVar condVar = (IVar) condVal;
                int varKind = condVar.getVariableKind();
                // Variable kind 1 is cast to a temporary. Its source tuple is asked to constrain
                // with true for the then block and with false for the else block, each into its
                // own fresh collection so the two arms do not mix. For example, a GE_Tuple
                // condition a >= b gives the then block a narrowed to at least b's low value.
                if (varKind == 1) {
                    ExprTuple opTuple = (ExprTuple) ((ITempVariable) condVar).sourceTuple();
                    ConstraintCollection constraint = new ConstraintCollection();
                    opTuple.constrain(BooleanConstant.forTrue(), constraint);
                    table.include(thenBlock, constraint);
                    ConstraintCollection elseConstraint = new ConstraintCollection();
                    opTuple.constrain(BooleanConstant.forFalse(), elseConstraint);
                    table.include(elseBlock, elseConstraint);
                }
                else if (varKind == 2 || varKind == 3) {
                    int varIndex = ((Var) condVar).getVarIndex();
                    table.include(thenBlock, varIndex, BooleanConstant.forTrue());
                    table.include(elseBlock, varIndex, BooleanConstant.forFalse());
                }
            }
        }

        /// <summary>
        /// Mark blocks to which an if can potentially jump as reachable.
        /// </summary>
        public override void markReachableBlocks() {
            AptValueDomain cond = operandValue(0);
            // A constant condition makes only its own arm reachable. Any other value, including a
            // non-constant boolean domain, makes both arms reachable.
            if (cond is AptBooleanConstant) {
                if (((AptBooleanConstant) cond).getValue()) {
                    getTarget(0).basicBlock().setAsReachable();
                }
                else {
                    getTarget(1).basicBlock().setAsReachable();
                }
            }
            else {
                getTarget(0).basicBlock().setAsReachable();
                getTarget(1).basicBlock().setAsReachable();
            }
        }

        public override System.Int32 getCode() {
            return 41;
        }

        /// <summary>
        /// Create a dataflow tuple for 'if' operator (control).
        /// </summary>
        public IfTuple(IVal condVal, ITuple yesBranch, ITuple noBranch, ITuple prevTuple, AptObject associatedObject)
                : base(prevTuple, associatedObject) {
            setupOperand(condVal);
            target = new ITuple[2];
            target[0] = yesBranch;
            target[1] = noBranch;
        }
    }
}
