/*
 * Models decrement of one operand. propagateValues uses the domain's own doDEC for integral,
 * floating-point, pointer and nullable values. An object value whose front-end type is a pointer
 * is rebuilt from its mask and that type, and anything else passes through. constrain inverts the
 * step: the operand before decrementing is the result plus one, so the known result is incremented
 * and intersected with the operand's current value.
 */
namespace com.elrevia.velbero.@internal.dataflow.tuples {
    
    
    public class DecTuple : ExprTuple {
        public override string mnemo() {
            return "DEC";
        }
        
        public override void  propagateValues() {
            com.elrevia.velbero.dataflow.values.AptValueDomain opValue = updateOperandValue(0);
            if (voidValues())
                return ;
            com.elrevia.velbero.dataflow.values.AptValueDomain value;
            
            if (opValue is com.elrevia.velbero.dataflow.values.AptIntegralDomain) {
                value = ((com.elrevia.velbero.dataflow.values.AptIntegralDomain) opValue).doDEC();
            }
            else if (opValue is com.elrevia.velbero.dataflow.values.AptFloatingPointDomain) {
                value = ((com.elrevia.velbero.dataflow.values.AptFloatingPointDomain) opValue).doDEC();
            }
            else if (opValue is com.elrevia.velbero.dataflow.values.AptPointerDomain) {
                value = ((com.elrevia.velbero.dataflow.values.AptPointerDomain) opValue).doDEC();
            }
            else if (opValue is com.elrevia.velbero.dataflow.values.AptNullableDomain) {
                value = ((com.elrevia.velbero.dataflow.values.AptNullableDomain) opValue).doDEC();
            }
            else if (opValue is com.elrevia.velbero.dataflow.values.AptObjectDomain) {
                com.elrevia.velbero.dataflow.values.AptObjectDomain oop = (com.elrevia.velbero.dataflow.values.AptObjectDomain) opValue;
                com.elrevia.velbero.apt.AptType t = oop.frontEndType();
                // A pointer-typed object gets a fresh domain built from its mask, with its
                // front-end type in both type arguments; a null or non-pointer type leaves the
                // value unchanged.
                if (t != null && t.isPointer())
                    value = com.elrevia.velbero.@internal.dataflow.values.ObjectDomain.build(oop.getMask(), t, t);
                else 
                    value = opValue;
            }
            else {
                value = opValue;
            }
            setResultValue(value);
        }
        
        [com.ms.vjsharp.cor.JavaFlags(0)]
        public override void  constrain(com.elrevia.velbero.dataflow.values.AptValueDomain value, com.elrevia.velbero.@internal.dataflow.flowgraph.ConstraintCollection coll) {
            if (!goodResult())
                return ;
            
            com.elrevia.velbero.dataflow.flowgraph.IVal op0 = operand(0);
            // Only a variable operand can be narrowed.
            if (op0 is com.elrevia.velbero.dataflow.flowgraph.IVar) {
                com.elrevia.velbero.dataflow.values.AptValueDomain op0v = operandValue(0);
                if (value is com.elrevia.velbero.dataflow.values.AptIntegralDomain) {
                    // Undoing the decrement with doINC turns the result's values into candidate
                    // operand values, which are then intersected with the operand's known value; a
                    // result of 3 narrows the operand to 4 if 4 is still possible.
                    com.elrevia.velbero.dataflow.values.AptIntegralDomain pv = ((com.elrevia.velbero.dataflow.values.AptIntegralDomain) value).doINC();
                    com.elrevia.velbero.dataflow.values.AptIntegralDomain rv = (com.elrevia.velbero.dataflow.values.AptIntegralDomain) op0v;
                    constrainOperand((com.elrevia.velbero.dataflow.flowgraph.IVar) op0, pv.intersect(rv), coll);
                }
                else if (value is com.elrevia.velbero.dataflow.values.AptFloatingPointDomain) {
                    com.elrevia.velbero.dataflow.values.AptFloatingPointDomain pv = ((com.elrevia.velbero.dataflow.values.AptFloatingPointDomain) value).doINC();
                    com.elrevia.velbero.dataflow.values.AptFloatingPointDomain rv = (com.elrevia.velbero.dataflow.values.AptFloatingPointDomain) op0v;
                    constrainOperand((com.elrevia.velbero.dataflow.flowgraph.IVar) op0, pv.intersect(rv), coll);
                }
            }
        }
        
        public override int getCode() {
            return 16;
        }
        
        public DecTuple(com.elrevia.velbero.dataflow.flowgraph.IVal operandVal, com.elrevia.velbero.dataflow.flowgraph.ITuple prevTuple, com.elrevia.velbero.apt.AptExpression associatedObject) : base(prevTuple, associatedObject) {
            setupOperand(operandVal);
        }
    }
}
