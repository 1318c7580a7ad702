using System;
using com.ms.vjsharp.cor;
using com.elrevia.velbero.@internal.dataflow.values;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.@internal.dataflow.flowgraph;
using com.elrevia.velbero.dataflow.flowgraph;
using com.elrevia.velbero.dataflow.values;
namespace com.elrevia.velbero.@internal.dataflow.tuples
{
	
/**
 * This class implements the unary plus tuple.
 * @version	$Revision:   1.49  $
 */
public class UplTuple:ExprTuple {
  public override String mnemo() {
    return "UPL";
  }

  /**
   * Uses the values of the operands to decide where the result of
   * the operation should be.
   */
  public override void  propagateValues() {
    AptValueDomain operand = updateOperandValue(0);
    
    if (voidValues())
      return ;
    
    // Unary plus leaves the value unchanged, so the operand's domain is the result.
    AptValueDomain result = operand;
    setResultValue(result);
    return ;
  }

  [JavaFlags(0)]
  public override void  constrain(AptValueDomain value, com.elrevia.velbero.@internal.dataflow.flowgraph.ConstraintCollection coll) {

    if (!goodResult())
      return ;

    IVal operandVal = operand(0);
    // A constraint on the result applies unchanged to a variable operand. Constant operands need
    // none.
    if (operandVal is IVar)
      constrainOperand((IVar)operandVal, value, coll);
  }

  public override int getCode() {
    return 21;
  }

  /**
   * Builds an unary plus tuple.
   * @param operandVal The operand.
   * @param prevTuple The previous tuple in the list -- needed to initialize the doubly-linked tuple list.
   * @param associatedObject The reference to the object from which this tuple was created.
   */
  public UplTuple(IVal operandVal, ITuple prevTuple, AptExpression associatedObject) : base(prevTuple, associatedObject)
	{
	  setupOperand(operandVal);
	}
} // end UplTuple
} // end namespace
