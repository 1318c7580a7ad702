/*
 * Models adding one to a single operand. propagateValues applies the domain's doINC to integral
 * and floating-point values and passes any other value through unchanged. constrain works
 * backwards: from an assumed result range it derives the operand's range with doDEC and pushes it
 * into the constraint collection. This lets an IfTuple or IndexingTuple that uses the incremented
 * temporary narrow the original variable.
 */
namespace com.elrevia.velbero.@internal.dataflow.tuples {
    using AptValueDomain = com.elrevia.velbero.dataflow.values.AptValueDomain;
    using AptObject = com.elrevia.velbero.apt.AptObject;
    using AptExpression = com.elrevia.velbero.apt.AptExpression;
    using IVal = com.elrevia.velbero.dataflow.flowgraph.IVal;
    using IVar = com.elrevia.velbero.dataflow.flowgraph.IVar;
    using ITuple = com.elrevia.velbero.dataflow.flowgraph.ITuple;
    using AptIntegralDomain = com.elrevia.velbero.dataflow.values.AptIntegralDomain;
    using AptFloatingPointDomain = com.elrevia.velbero.dataflow.values.AptFloatingPointDomain;
    using UserVariable = com.elrevia.velbero.@internal.dataflow.flowgraph.UserVariable;
    using TempVariable = com.elrevia.velbero.@internal.dataflow.flowgraph.TempVariable;
    using IntegralDomain = com.elrevia.velbero.@internal.dataflow.values.IntegralDomain;
    using Var = com.elrevia.velbero.@internal.dataflow.flowgraph.Var;
    using BasicBlock = com.elrevia.velbero.@internal.dataflow.flowgraph.BasicBlock;
    using ConstraintCollection = com.elrevia.velbero.@internal.dataflow.flowgraph.ConstraintCollection;
    using ValueTable = com.elrevia.velbero.@internal.dataflow.flowgraph.ValueTable;
    using ValueDomain = com.elrevia.velbero.@internal.dataflow.values.ValueDomain;

    /// <summary>
    /// Dataflow tuple for 'INC' operator (unary).
    /// Increments the operand by 1.
    /// </summary>
    public class IncTuple : ExprTuple {
        /// <summary>
        /// Returns the mnemonic for 'INC'.
        /// </summary>
        public override System.String mnemo() {
            return "INC";
        }

        /// <summary>
        /// Propagate the value.
        /// </summary>
        public override void propagateValues() {
            // When voidValues holds after the operand is refreshed, no result value is set.
            AptValueDomain val = updateOperandValue(0);
            if (voidValues()) {
                return;
            }
            AptValueDomain newResultValue;
            if ((((System.Object) val is AptIntegralDomain))) {
                newResultValue = ((AptIntegralDomain) val).doINC();
            }
            else if ((((System.Object) val is AptFloatingPointDomain))) {
                newResultValue = ((AptFloatingPointDomain) val).doINC();
            }
            else {
                // Domains that are neither integral nor floating point pass through unchanged as
                // the result.
                newResultValue = val;
            }
            setResultValue(newResultValue);
        }

        /// <summary>
        /// Constrain an increment operator.
        /// </summary>
        /// <param name="value">the known value of the implicit result</param>
        /// <param name="coll">constraint collection to AND into</param>
        public override void constrain(AptValueDomain value, ConstraintCollection coll) {
            // No constraint is added without goodResult. A non-variable operand, or a value that
            // is neither integral nor floating point, also adds nothing.
            if (!goodResult()) {
                return;
            }
            IVal op0 = operand(0);
            if ((((System.Object) op0 is IVar))) {
                AptValueDomain op0v = operandValue(0);
                if ((((System.Object) value is AptIntegralDomain))) {
                    // Since result = op0 + 1, op0 = result - 1. Example: a result known to lie in
                    // [5, 10] puts op0 in [4, 9] before the intersection with op0's current
                    // domain.
                    AptValueDomain newValue = ((AptIntegralDomain) value).doDEC();
                    AptIntegralDomain op0domain = (AptIntegralDomain) op0v;
                    // The constraint on the result will be preceded by
                    // another one linked to op0; make certain we are not losing it.
                    if ((result() == operand(0))) {
                        // This case arises when the result variable is the operand itself. The
                        // join widens newValue by the current result value, and the intersection
                        // with op0's domain then narrows it again.
                        newValue = ((AptValueDomain) resultValue()).join(newValue);
                    }
                    ExprTuple.constrainOperand((IVar) op0, ((AptValueDomain) newValue).intersect(op0domain), coll);
                }
                else if ((((System.Object) value is AptFloatingPointDomain))) {
                    // The floating-point path mirrors the integral one, using doDEC on the
                    // floating-point domain.
                    AptValueDomain newValue = ((AptFloatingPointDomain) value).doDEC();
                    AptFloatingPointDomain op0domain = (AptFloatingPointDomain) op0v;
                    if ((result() == operand(0))) {
                        newValue = ((AptValueDomain) resultValue()).join(newValue);
                    }
                    ExprTuple.constrainOperand((IVar) op0, ((AptValueDomain) newValue).intersect(op0domain), coll);
                }
            }
        }

        public override System.Int32 getCode() {
            return 15;
        }

        public IncTuple(IVal operandVal, ITuple prevTuple, AptExpression associatedObject) : base(prevTuple, associatedObject) {
            setupOperand(operandVal);
        }
    }
}
