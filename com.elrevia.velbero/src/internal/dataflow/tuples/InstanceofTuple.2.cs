/*
 * Models a type test of one object operand against checkedType, which the constructor takes from
 * the instanceof expression. propagateValues folds the test to a constant when the object domain
 * settles it, and otherwise gives the default boolean domain. constrain narrows the tested
 * variable toward checkedType, and only on the true outcome.
 */
namespace com.elrevia.velbero.@internal.dataflow.tuples {
    using AptValueDomain = com.elrevia.velbero.dataflow.values.AptValueDomain;
    using AptObject = com.elrevia.velbero.apt.AptObject;
    using AptInstanceofExpression = com.elrevia.velbero.apt.AptInstanceofExpression;
    using AptType = com.elrevia.velbero.apt.AptType;
    using IVal = com.elrevia.velbero.dataflow.flowgraph.IVal;
    using ITuple = com.elrevia.velbero.dataflow.flowgraph.ITuple;
    using AptBooleanConstant = com.elrevia.velbero.dataflow.values.AptBooleanConstant;
    using AptObjectDomain = com.elrevia.velbero.dataflow.values.AptObjectDomain;
    using BooleanDomain = com.elrevia.velbero.@internal.dataflow.values.BooleanDomain;
    using ObjectDomain = com.elrevia.velbero.@internal.dataflow.values.ObjectDomain;
    using ConstraintCollection = com.elrevia.velbero.@internal.dataflow.flowgraph.ConstraintCollection;
    using Var = com.elrevia.velbero.@internal.dataflow.flowgraph.Var;
    using BooleanConstant = com.elrevia.velbero.@internal.dataflow.values.BooleanConstant;

    /// <summary>
    /// Dataflow tuple for 'instanceof' operator, relational. Returns whether the first
    /// operand is an instance of the type that is the expression preceding it operand.
    /// </summary>
    public class InstanceofTuple : ExprTuple {
        /// <summary>
        /// The type the operand is tested against; it is assigned only in the constructor.
        /// </summary>
        private AptType checkedType;

        /// <summary>
        /// Returns the mnemonic for 'IOF'.
        /// </summary>
        public override System.String mnemo() {
            return "IOF";
        }

        /// <summary>
        /// Propagate the value.
        /// </summary>
        public override void propagateValues() {
            AptValueDomain val = updateOperandValue(0);
            if (voidValues()) {
                return;
            }
            //Try to compute the result.
            AptValueDomain newResultValue;
            if ((((System.Object) val is AptObjectDomain))) {
                AptObjectDomain op = (AptObjectDomain) val;
                // A domain that cannot hold a non-null object makes the test false.
                if (!op.mayBeNonNull()) {
                    newResultValue = BooleanConstant.forFalse();
                }
                else if (((AptValueDomain) op).frontEndType() != null && ((AptValueDomain) op).frontEndType().isDerivedFrom(checkedType) && !op.mayBeNull()) {
                    newResultValue = BooleanConstant.forTrue();
                }
                else {
                    newResultValue = BooleanDomain.getDefault();
                }
            }
            else {
                // Non-object domains give the default boolean domain.
                newResultValue = BooleanDomain.getDefault();
            }
            setResultValue(newResultValue);
        }

        /// <summary>
        /// Constrain a relational operator.
        /// </summary>
        /// <param name="value">the known boolean value of the implicit result</param>
        /// <param name="coll">constraint collection to AND into</param>
        public override void constrain(AptValueDomain value, ConstraintCollection coll) {
            if (!goodResult()) {
                return;
            }
            if (!((System.Object) value is AptBooleanConstant)) {
                return;
            }
            System.Boolean outcome = ((AptBooleanConstant) value).getValue();
            IVal op0 = operand(0);
            AptValueDomain op0v = operandValue(0);
            // Only variables of kind 2 or 3 are narrowed, and only when the outcome is true and
            // the value is an object domain; a false outcome adds nothing.
            if ((((System.Object) op0 is Var))) {
                Var op0var = (Var) op0;
                if (op0var.getVariableKind() == 2 || op0var.getVariableKind() == 3) {
                    if (outcome && (((System.Object) op0v is AptObjectDomain))) {
                        AptValueDomain newValue;
                        AptObjectDomain op0domain = (AptObjectDomain) op0v;
                        // The variable's domain is intersected with an object domain built from
                        // checkedType. The result is pushed directly into coll, not through
                        // ExprTuple.constrainOperand.
                        newValue = ((AptValueDomain) op0domain).intersect(ObjectDomain.build(8, checkedType, checkedType));
                        coll.push(op0var, newValue);
                    }
                }
            }
        }

        public override System.Int32 getCode() {
            return 9;
        }

        public InstanceofTuple(IVal operand, ITuple prevTuple, AptInstanceofExpression associatedObject) 
                : base(13, prevTuple, associatedObject) {
            // checkedType is taken here from the expression and is not reassigned afterwards.
            checkedType = associatedObject.getCheckedType();
            setupOperand(operand);
        }
    }
}
