/*
 * Models bitwise complement of one operand. propagateValues applies doCOM to integral and nullable
 * domains and passes any other domain through unchanged. constrain runs the step backwards: when
 * the known result is a single integral value, the operand must hold that value's complement. The
 * operand variable is then narrowed to that one value, intersected with what it already holds.
 */
namespace com.elrevia.velbero.@internal.dataflow.tuples {
    
    
    public class ComTuple : ExprTuple {
        public override string mnemo() {
            return "COM";
        }
        
        public override void  propagateValues() {
            com.elrevia.velbero.dataflow.values.AptValueDomain argV = updateOperandValue(0);
            if (voidValues())
                return ;
            com.elrevia.velbero.dataflow.values.AptValueDomain resV;
            
            if (argV is com.elrevia.velbero.dataflow.values.AptIntegralDomain) {
                resV = ((com.elrevia.velbero.dataflow.values.AptIntegralDomain) argV).doCOM();
            }
            else if (argV is com.elrevia.velbero.dataflow.values.AptNullableDomain) {
                resV = ((com.elrevia.velbero.dataflow.values.AptNullableDomain) argV).doCOM();
            }
            else {
                // Domains with no complement rule are passed to the result unchanged.
                resV = argV;
            }
            setResultValue(resV);
        }
        
        [com.ms.vjsharp.cor.JavaFlags(0)]
        public override void  constrain(com.elrevia.velbero.dataflow.values.AptValueDomain value, com.elrevia.velbero.@internal.dataflow.flowgraph.ConstraintCollection coll) {
            if (!goodResult())
                return ;
            if (!(value is com.elrevia.velbero.dataflow.values.AptIntegralDomain))
                return ;
            
            com.elrevia.velbero.dataflow.flowgraph.IVal op0 = operand(0);
            com.elrevia.velbero.dataflow.values.AptValueDomain op0v = operandValue(0);
            // Only a variable can be narrowed; a constant or any other kind of operand is left
            // alone.
            if (op0 is com.elrevia.velbero.dataflow.flowgraph.IVar) {
                com.elrevia.velbero.dataflow.values.AptIntegralDomain idm0 = (com.elrevia.velbero.dataflow.values.AptIntegralDomain) op0v;
                com.elrevia.velbero.dataflow.values.AptIntegralDomain idm = (com.elrevia.velbero.dataflow.values.AptIntegralDomain) value;
                // A range of results gives no single operand value, so only a one-value result is
                // used.
                if (idm.getLowValue() == idm.getHighValue()) {
                    // XOR with -1 flips every bit, which is the complement; for a result of 5 the
                    // operand must be -6, since ~(-6) is 5.
                    long complement = idm.getLowValue() ^ - (long) (1);
                    com.elrevia.velbero.dataflow.values.AptIntegralDomain requested = com.elrevia.velbero.@internal.dataflow.values.IntegralDomain.build(op0.getValueType(), complement, complement, ((long) complement ^ - (long) (1)), complement, 0);
                    constrainOperand((com.elrevia.velbero.dataflow.flowgraph.IVar) op0, requested.intersect(idm0), coll);
                }
            }
        }
        
        public override int getCode() {
            return 23;
        }
        
        public ComTuple(com.elrevia.velbero.dataflow.flowgraph.IVal operandVal, com.elrevia.velbero.dataflow.flowgraph.ITuple prevTuple, com.elrevia.velbero.apt.AptExpression associatedObject) : base(prevTuple, associatedObject) {
            setupOperand(operandVal);
        }
    }
}
