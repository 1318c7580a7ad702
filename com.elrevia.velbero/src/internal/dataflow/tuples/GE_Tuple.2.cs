/*
 * Models the greater-or-equal comparison in the dataflow graph. propagateValues computes a boolean
 * result domain from the two operand domains, and constrain narrows variable operands once a
 * branch has fixed the result to true or false. constrain hands each case to the static helper of
 * the matching relation, constrainForGe here or its LT, LE and GT counterparts, with the operands
 * swapped when the second operand is the one being narrowed. GT_Tuple also calls constrainForGe,
 * for a false GT result on its second operand.
 */
namespace com.elrevia.velbero.@internal.dataflow.tuples {
    using AptValueDomain = com.elrevia.velbero.dataflow.values.AptValueDomain;
    using AptObject = com.elrevia.velbero.apt.AptObject;
    using AptExpression = com.elrevia.velbero.apt.AptExpression;
    using IVal = com.elrevia.velbero.dataflow.flowgraph.IVal;
    using ITuple = com.elrevia.velbero.dataflow.flowgraph.ITuple;
    using ITempVariable = com.elrevia.velbero.dataflow.flowgraph.ITempVariable;
    using IVar = com.elrevia.velbero.dataflow.flowgraph.IVar;
    using AptIntegralDomain = com.elrevia.velbero.dataflow.values.AptIntegralDomain;
    using AptFloatingPointDomain = com.elrevia.velbero.dataflow.values.AptFloatingPointDomain;
    using BooleanConstant = com.elrevia.velbero.@internal.dataflow.values.BooleanConstant;
    using BooleanDomain = com.elrevia.velbero.@internal.dataflow.values.BooleanDomain;
    using AptBooleanConstant = com.elrevia.velbero.dataflow.values.AptBooleanConstant;
    using ConstraintCollection = com.elrevia.velbero.@internal.dataflow.flowgraph.ConstraintCollection;
    using IntegralDomain = com.elrevia.velbero.@internal.dataflow.values.IntegralDomain;
    using FloatingPointDomain = com.elrevia.velbero.@internal.dataflow.values.FloatingPointDomain;

    /// <summary>
    /// Dataflow tuple for 'GE' operator (Relational). Returns whether the first
    /// operand is greater or equal to the second.
    /// </summary>
    public class GE_Tuple : ExprTuple {
        /// <summary>
        /// Returns the mnemonic for 'GE'.
        /// </summary>
        public override System.String mnemo() {
            return "GE";
        }

        /// <summary>
        /// Propagate the value.
        /// </summary>
        public override void propagateValues() {
            // Both operands are refreshed first and voidValues is checked only afterwards; when it
            // holds, no result value is set at all.
            AptValueDomain val0 = updateOperandValue(0);
            AptValueDomain val1 = updateOperandValue(1);
            if (voidValues()) {
                return;
            }
            AptValueDomain newResultValue;
            // Shortcut: when both operands are variables, the first is not of value type 10 or 11,
            // and hasSymbolicValue succeeds for either pairing (operand 0 against 1, or operand 1
            // against 0), the result is fixed to true without consulting the ranges. GT_Tuple uses
            // the same test but yields false.
            if (operand(0) is IVar && operand(1) is IVar
                    && operand(0).getValueType() != 10
                    && operand(0).getValueType() != 11
                    && (hasSymbolicValue(operand(0), 1)
                        || hasSymbolicValue(operand(1), 0))) {
                newResultValue = BooleanConstant.forTrue();
            }
            else if ((((System.Object) val0 is AptIntegralDomain))
                    && (((System.Object) val1 is AptIntegralDomain))) {
                newResultValue = ((AptIntegralDomain) val0).doGE((AptIntegralDomain) val1);
            }
            else if ((((System.Object) val0 is AptFloatingPointDomain))
                    && (((System.Object) val1 is AptFloatingPointDomain))) {
                newResultValue = ((AptFloatingPointDomain) val0).doGE((AptFloatingPointDomain) val1);
            }
            else {
                newResultValue = BooleanDomain.getDefault();
            }
            setResultValue(newResultValue);
        }

        /// <summary>
        /// Constrain a relational operator.
        /// </summary>
        /// <param name="value">the known boolean value of the implicit result</param>
        /// <param name="coll">constraint collection toAND into</param>
        public override void constrain(AptValueDomain value, ConstraintCollection coll) {
            // No narrowing happens unless goodResult holds and the assumed result is a boolean
            // constant; a non-constant boolean domain gives nothing to split on.
            if (!goodResult()) {
                return;
            }
            if (!((System.Object) value is AptBooleanConstant)) {
                return;
            }
            System.Boolean outcome = ((AptBooleanConstant) value).getValue();
            IVal op0 = operand(0);
            AptValueDomain op0v = operandValue(0);
            IVal op1 = operand(1);
            AptValueDomain op1v = operandValue(1);
            // Both operands are handled independently, so when both are variables both get a
            // constraint in coll. For op0, a true result means op0 >= op1 and a false one means
            // op0 < op1.
            if ((((System.Object) op0 is IVar))) {
                if (outcome) {
                    constrainForGe((IVar) op0, op0v, op1v, coll);
                }
                else {
                    LT_Tuple.constrainForLt((IVar) op0, op0v, op1v, coll);
                }
            }
            // For op1 the relation is read from its side: true means op1 <= op0 and false means
            // op1 > op0, so the helpers receive op1's value first and op0's second.
            if ((((System.Object) op1 is IVar))) {
                if (outcome) {
                    LE_Tuple.constrainForLe((IVar) op1, op1v, op0v, coll);
                }
                else {
                    GT_Tuple.constrainForGt((IVar) op1, op1v, op0v, coll);
                }
            }
        }

        /// <summary>
        /// Constrain op0 under the assumption that op0 GE op1 holds.
        /// </summary>
        /// <param name="op0">first operand, a variable</param>
        /// <param name="op0v">value of op0</param>
        /// <param name="op1v">value of op1</param>
        /// <param name="coll">constraint collection to AND into</param>
        public static void constrainForGe(IVar op0, AptValueDomain op0v, AptValueDomain op1v, ConstraintCollection coll) {
            // A missing domain on either side yields no constraint.
            if (op0v == null || op1v == null) {
                return;
            }
            // Value types 1 through 8 take the integral path and 10 and 11 the floating-point
            // path; any other value type falls out of the switch with no constraint.
            switch (op0.getValueType()) {
            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
            case 6:
            case 7:
            case 8:
                {
                    // Because op0 >= op1, op0 can be no lower than op1's lowest value, so op0's
                    // domain is intersected with the range from op1's low value up to
                    // op1domain.maxTypeValue(). Example: an op1 low of 10 gives the range [10,
                    // maxTypeValue], so an op0 of [0, 100] narrows to [10, 100] when maxTypeValue
                    // is at least 100. The bound stays inclusive because equality is allowed.
                    if ((((System.Object) op0v is AptIntegralDomain))
                            && (((System.Object) op1v is AptIntegralDomain))) {
                        AptIntegralDomain op0domain = (AptIntegralDomain) op0v;
                        AptIntegralDomain op1domain = (AptIntegralDomain) op1v;
                        System.Int64 idx0Min = op1domain.getLowValue();
                        System.Int64 idx0Max = op1domain.maxTypeValue();
                        ExprTuple.constrainOperand(op0, IntegralDomain.intersectRange(op0domain, idx0Min, idx0Max), coll);
                    }
                    break;
                }
            case 10:
            case 11:
                {
                    // Same narrowing for floating-point domains. The low bound is kept as it is,
                    // whereas constrainForGt shifts it just above op1's low value.
                    if ((((System.Object) op0v is AptFloatingPointDomain))
                            && (((System.Object) op1v is AptFloatingPointDomain))) {
                        AptFloatingPointDomain op0domain = (AptFloatingPointDomain) op0v;
                        AptFloatingPointDomain op1domain = (AptFloatingPointDomain) op1v;
                        System.Double idx0Min = op1domain.getLowValue();
                        System.Double idx0Max = op1domain.maxTypeValue();
                        ExprTuple.constrainOperand(op0, FloatingPointDomain.intersectRange(op0domain, idx0Min, idx0Max), coll);
                    }
                    break;
                }}
        }

        public override System.Int32 getCode() {
            return 18;
        }

        /// <summary>
        /// The left operand becomes operand 0 and the right one operand 1, the order that
        /// propagateValues and constrain assume.
        /// </summary>
        public GE_Tuple(IVal leftOperand, IVal rightOperand, ITuple prevTuple, AptExpression associatedObject) 
                : base(13, prevTuple, associatedObject) {
            setupOperands(leftOperand, rightOperand);
        }
    }
}
