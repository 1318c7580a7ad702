/*
 * Models the comma operator as a two-operand expression step whose result is the right operand's
 * value. propagateValues refreshes both operand values in order and then copies the right one to
 * the result, unless voidValues() reports that it should stop. constrain is empty, so a known
 * result never narrows either operand.
 */
namespace com.elrevia.velbero.@internal.dataflow.tuples {
    
    
    /// <remarks>
    ///The "reason" for comma is that it returns its second 
    ///operand value for chaining purposes. No constraints are passed on to the operands.
    ///</remarks>
    public class CommaTuple : ExprTuple {
        public override string mnemo() {
            return "COMMA";
        }
        
        public override void  propagateValues() {
            updateOperandValue(0);
            // The left operand's value is still refreshed above, though only the right one's value
            // is kept.
            com.elrevia.velbero.dataflow.values.AptValueDomain rightV = updateOperandValue(1);
            if (voidValues())
                return ;
            setResultValue(rightV);
        }
        
        [com.ms.vjsharp.cor.JavaFlags(0)]
        public override void  constrain(com.elrevia.velbero.dataflow.values.AptValueDomain value, com.elrevia.velbero.@internal.dataflow.flowgraph.ConstraintCollection coll) {
        }
        
        public override int getCode() {
            return 69;
        }
        
        public CommaTuple(com.elrevia.velbero.dataflow.flowgraph.IVal leftOperand, com.elrevia.velbero.dataflow.flowgraph.IVal rightOperand, com.elrevia.velbero.dataflow.flowgraph.ITuple prevTuple, com.elrevia.velbero.apt.AptExpression associatedObject) : base(prevTuple, associatedObject) {
            setupOperands(leftOperand, rightOperand);
        }
    }
}
