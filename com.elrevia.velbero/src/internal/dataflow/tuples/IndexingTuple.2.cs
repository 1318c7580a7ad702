/*
 * Models array element access, with operand 0 as the array and operand 1 as the index.
 * propagateValues gives the result the default domain for its type. As a side effect, it narrows
 * the index variables to the array-index domain in the current block. A user variable is narrowed
 * directly, while a temporary is traced back through its source tuple's constrain to the variables
 * it was computed from. constrain is empty, so an indexing result yields no constraints.
 */
namespace com.elrevia.velbero.@internal.dataflow.tuples {
    using AptValueDomain = com.elrevia.velbero.dataflow.values.AptValueDomain;
    using AptObject = com.elrevia.velbero.apt.AptObject;
    using AptExpression = com.elrevia.velbero.apt.AptExpression;
    using IVal = com.elrevia.velbero.dataflow.flowgraph.IVal;
    using IVar = com.elrevia.velbero.dataflow.flowgraph.IVar;
    using ITuple = com.elrevia.velbero.dataflow.flowgraph.ITuple;
    using UserVariable = com.elrevia.velbero.@internal.dataflow.flowgraph.UserVariable;
    using TempVariable = com.elrevia.velbero.@internal.dataflow.flowgraph.TempVariable;
    using AptIntegralDomain = com.elrevia.velbero.dataflow.values.AptIntegralDomain;
    using IntegralDomain = com.elrevia.velbero.@internal.dataflow.values.IntegralDomain;
    using Var = com.elrevia.velbero.@internal.dataflow.flowgraph.Var;
    using BasicBlock = com.elrevia.velbero.@internal.dataflow.flowgraph.BasicBlock;
    using ConstraintCollection = com.elrevia.velbero.@internal.dataflow.flowgraph.ConstraintCollection;
    using ValueTable = com.elrevia.velbero.@internal.dataflow.flowgraph.ValueTable;
    using ValueDomain = com.elrevia.velbero.@internal.dataflow.values.ValueDomain;

    /// <summary>
    /// Dataflow tuple for [] operator.
    /// </summary>
    public class IndexingTuple : ExprTuple {
        /// <summary>
        /// Returns the mnemonic for IDX.
        /// </summary>
        public override System.String mnemo() {
            return "IDX";
        }

        /// <summary>
        /// Propagate the value.  The result value is set to default for
        /// the specified type.  In addition, we initialize any array index
        /// variable (simple or temp) to its proper value, providing the
        /// first essential link toward constraint generation.
        /// </summary>
        public override void propagateValues() {
            // Operand 0 is refreshed, but its value is not used here.
            updateOperandValue(0);
            AptValueDomain val = updateOperandValue(1);
            if (voidValues()) {
                return;
            }
            // Initialize the index variables.
            IVal operand1 = operand(1);
            if ((((System.Object) operand1 is UserVariable))) {
                UserVariable op1var = (UserVariable) operand1;
                int op1kind = op1var.getVariableKind();
                // Only user variables of kind 2 or 3 that hold an integral value are narrowed. The
                // range is intersected with IntegralDomain.defaultDomainForArrayIndex() and stored
                // as the variable's current value, so later tuples in the block see the narrowed
                // index.
                if (op1kind == 2 || op1kind == 3) {
                    if ((((System.Object) val is AptIntegralDomain))) {
                        AptIntegralDomain idxRange = (AptIntegralDomain) val;
                        // Defensive code: fix type unlikely to be wrong.
                        idxRange = (AptIntegralDomain) idxRange.intersect(IntegralDomain.defaultDomainForArrayIndex());
                        ((BasicBlock) jk).setCurrentValue(op1var, idxRange);
                    }
                }
            }
            else if ((((System.Object) operand1 is TempVariable))) {
                // A temporary index is traced to the tuple that computed it. Example: for a[i + 1]
                // the source is an IncTuple, whose constrain turns the index domain into i's
                // domain minus one, intersects it with i's current value, and pushes the result
                // for i.
                TempVariable op1var = (TempVariable) operand1;
                ExprTuple idxTuple = (ExprTuple) op1var.sourceTuple();
                ConstraintCollection idxConstraints = new ConstraintCollection();
                // Constrain it to be at least 0.
                idxTuple.constrain(IntegralDomain.defaultDomainForArrayIndex(), idxConstraints);
                ValueTable valueTable = (ValueTable) ((ExprTuple) this).basicBlock().getCFG().getValueTable();
                AptValueDomain[] bbout = ((BasicBlock) ((ExprTuple) this).basicBlock()).@out;
                // Each constraint found is applied only to variables of kind 2 or 3. Their value
                // at the end of this block is read from the block's out array by variable index,
                // intersected with the constraint, and stored as the current value.
                for (int i = 0; i < idxConstraints.getSize(); i++) {
                    Var operVar = valueTable.getVar(idxConstraints.getIndex(i));
                    int operKind = operVar.getVariableKind();
                    if (operKind == 2 || operKind == 3) {
                        AptValueDomain operCurrent = bbout[operVar.getVarIndex()];
                        operCurrent = (AptValueDomain) operCurrent.intersect(idxConstraints.getConstraint(i));
                        ((BasicBlock) jk).setCurrentValue(operVar, operCurrent);
                    }
                }
            }
            // The element value is never computed from the operands. It is the default domain for
            // the back-end type and the expression's runtime type.
            AptValueDomain newValue = ValueDomain.getDefault(backEndType(), ((AptExpression) getAptObject()).getRuntimeType());
            setResultValue(newValue);
        }

        /// <summary>
        /// Left empty: a caller such as IfTuple that asks for constraints on an indexing result
        /// gets none.
        /// </summary>
        public override void constrain(AptValueDomain value, ConstraintCollection coll) {
        }

        public override System.Int32 getCode() {
            return 25;
        }

        public IndexingTuple(IVal leftOperand, IVal rightOperand, ITuple prevTuple, AptExpression associatedObject) : base(prevTuple, associatedObject) {
            setupOperands(leftOperand, rightOperand);
        }
    }
}
