/*
 * Models division of two operands. propagateValues refreshes both operand values and stops early
 * when voidValues() says so. Otherwise it divides with the matching domain's doDIV when both sides
 * are integral, both floating-point or both nullable. constrain checks goodResult() and does
 * nothing more, so neither operand is narrowed from a division result.
 */
namespace com.elrevia.velbero.@internal.dataflow.tuples {
    
    
    public class DivTuple : ExprTuple {
        public override string mnemo() {
            return "DIV";
        }
        
        public override void  propagateValues() {
            com.elrevia.velbero.dataflow.values.AptValueDomain leftV = updateOperandValue(0);
            com.elrevia.velbero.dataflow.values.AptValueDomain rightV = updateOperandValue(1);
            if (voidValues())
                return ;
            com.elrevia.velbero.dataflow.values.AptValueDomain value;
            
            // Both operands must have the same domain kind; an integral value divided by a
            // floating-point value, for instance, matches no branch.
            if (leftV is com.elrevia.velbero.dataflow.values.AptIntegralDomain && rightV is com.elrevia.velbero.dataflow.values.AptIntegralDomain) {
                value = ((com.elrevia.velbero.dataflow.values.AptIntegralDomain) leftV).doDIV((com.elrevia.velbero.dataflow.values.AptIntegralDomain) rightV);
            }
            else if (leftV is com.elrevia.velbero.dataflow.values.AptFloatingPointDomain && rightV is com.elrevia.velbero.dataflow.values.AptFloatingPointDomain) {
                value = ((com.elrevia.velbero.dataflow.values.AptFloatingPointDomain) leftV).doDIV((com.elrevia.velbero.dataflow.values.AptFloatingPointDomain) rightV);
            }
            else if (leftV is com.elrevia.velbero.dataflow.values.AptNullableDomain && rightV is com.elrevia.velbero.dataflow.values.AptNullableDomain) {
                value = ((com.elrevia.velbero.dataflow.values.AptNullableDomain) leftV).doDIV((com.elrevia.velbero.dataflow.values.AptNullableDomain) rightV);
            }
            else {
                // Mismatched or other domain kinds give the bad domain, as in ModTuple, since the
                // quotient is not known.
                value = com.elrevia.velbero.@internal.dataflow.values.BadDomain.get();
            }
            setResultValue(value);
        }
        
        [com.ms.vjsharp.cor.JavaFlags(0)]
        public override void  constrain(com.elrevia.velbero.dataflow.values.AptValueDomain value, com.elrevia.velbero.@internal.dataflow.flowgraph.ConstraintCollection coll) {
            if (!goodResult())
                return ;
        }
        
        public override int getCode() {
            return 2;
        }
        
        public DivTuple(com.elrevia.velbero.dataflow.flowgraph.IVal leftOperand, com.elrevia.velbero.dataflow.flowgraph.IVal rightOperand, com.elrevia.velbero.dataflow.flowgraph.ITuple prevTuple, com.elrevia.velbero.apt.AptExpression associatedObject) : base(prevTuple, associatedObject) {
            setupOperands(leftOperand, rightOperand);
        }
    }
}
