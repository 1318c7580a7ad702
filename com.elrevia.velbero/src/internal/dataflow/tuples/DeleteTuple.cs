/*
 * Models a delete of one operand. propagateValues sets no result value. When the operand's value
 * is an object domain, it passes operand 0 a fresh object domain built from mask 5 and that
 * value's compile-time type, so later steps see the operand in that state. constrain is empty, so
 * a known result narrows nothing.
 */
namespace com.elrevia.velbero.@internal.dataflow.tuples {
    
    
    /// <remarks>
    /// There's no "constraining" effect from the outer world; constraints sent to this tuple
    /// stop here, because there's no information that could be passed back down.
    /// </remarks>
    public class DeleteTuple : ExprTuple {
        public override string mnemo() {
            return "DELETE";
        }
        
        public override void  propagateValues() {
            com.elrevia.velbero.dataflow.values.AptValueDomain op = updateOperandValue(0);
            // Non-object values are left as they are.
            if (op is com.elrevia.velbero.dataflow.values.AptObjectDomain) {
                com.elrevia.velbero.dataflow.values.AptObjectDomain opv = (com.elrevia.velbero.dataflow.values.AptObjectDomain) op;
                com.elrevia.velbero.apt.AptType type = opv.getCompileTimeType();
                int mask = 5;
                com.elrevia.velbero.dataflow.values.AptValueDomain result = com.elrevia.velbero.@internal.dataflow.values.ObjectDomain.build(mask, type, type);
                // The two-argument updateOperandValue passes the new domain to operand 0 instead
                // of reading its value.
                updateOperandValue(0, result);
            }
        }
        
        [com.ms.vjsharp.cor.JavaFlags(0)]
        public override void  constrain(com.elrevia.velbero.dataflow.values.AptValueDomain value, com.elrevia.velbero.@internal.dataflow.flowgraph.ConstraintCollection coll) {
        }
        
        public override int getCode() {
            return 68;
        }
        
        public DeleteTuple(com.elrevia.velbero.dataflow.flowgraph.IVal operandVal, com.elrevia.velbero.dataflow.flowgraph.ITuple prevTuple, com.elrevia.velbero.apt.AptExpression associatedObject) : base(prevTuple, associatedObject) {
            setupOperand(operandVal);
        }
    }
}
