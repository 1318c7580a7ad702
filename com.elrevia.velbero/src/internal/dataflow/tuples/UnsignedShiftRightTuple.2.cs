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
 * This class implements the unsigned shift right tuple.
 * @version	$Revision:   1.50  $
 */
public class UnsignedShiftRightTuple:ExprTuple {
  public override String mnemo() {
    return "USR";
  }

  /**
   * Uses the values of the operands to decide where the result of
   * the operation should be.
   */
  public override void  propagateValues() {
    AptValueDomain left = updateOperandValue(0);
    AptValueDomain right = updateOperandValue(1);
    
    // Both operand values are recorded before the early return, so operandValue is valid even when
    // no result is set.
    if (voidValues())
      return ;
    
    AptValueDomain newValue;

    if (left is AptIntegralDomain && right is AptIntegralDomain)
      {
	newValue = ((AptIntegralDomain)left).doUnsignedShiftRight((AptIntegralDomain)right);
      }
    else
      {
	// When either side is not integral, the left value passes through unshifted.
	newValue = left;
      }

    setResultValue(newValue);
    return ;
  }

  [JavaFlags(0)]
  public override void  constrain(AptValueDomain value, com.elrevia.velbero.@internal.dataflow.flowgraph.ConstraintCollection coll) {

    if (!goodResult())
      return ;
    
    IVal leftVal = operand(0);
    AptValueDomain left = operandValue(0);
    AptValueDomain right = operandValue(1);

    // Only a variable left operand can be narrowed. The shift count is never constrained.
    if (leftVal is IVar)
      constrainLeftOperand(value, (IVar)leftVal, left, right, coll);
  }

  private static void  constrainLeftOperand(AptValueDomain value, IVar leftVal, AptValueDomain left, AptValueDomain right, com.elrevia.velbero.@internal.dataflow.flowgraph.ConstraintCollection coll) {

    // Narrowing needs a constant shift count. The left value is taken to be integral here.
    if (value is AptIntegralDomain && right.isConstant())
      {
	AptIntegralDomain valueInt = (AptIntegralDomain)value;
	AptIntegralDomain leftInt = (AptIntegralDomain)left;

	// For a constant, low equals high, so the low value is the shift count.
	long shiftValue = ((AptIntegralDomain)right).getLowValue();

	if (shiftValue >= 0)
	  {
	    // The count is taken modulo the operand's width, as in doUnsignedShiftRight.
	    shiftValue %= leftInt.bitSize();
	    /* The result is shifted back to the left: the vacated low bits may
	     * hold any value, so the upper bound gets them all set.
	     */
	    long lowerVal = valueInt.getLowValue() << ((int) shiftValue);
	    // The result range is shifted back, and the vacated low bits may hold anything. For
	    // example, a result in [2,3] with shift 2 gives a left operand in [8,15].
	    long upperVal = (valueInt.getHighValue() << ((int) shiftValue)) | ((1L << ((int) shiftValue)) - 1);
	    // The shifted masks leave the low bits marked neither one nor zero, so those bits are
	    // unknown.
	    long mask_0 = (valueInt.getZeroBitMask() << ((int) shiftValue));
	    long mask_1 = (valueInt.getOnesBitMask() << ((int) shiftValue));
	
	    AptIntegralDomain new_left = com.elrevia.velbero.@internal.dataflow.values.IntegralDomain.build(((AptValueDomain)valueInt).getValueType(), lowerVal, upperVal, mask_0, mask_1, 3);

	    // Intersecting with the current left value means the constraint can only narrow it.
	    constrainOperand(leftVal, ((AptValueDomain)new_left).intersect(leftInt), coll);
	  }
      }

  }

  public override int getCode() {
    return 8;
  }

  /**
   * Builds an &gt;&gt;&gt; tuple.
   * @param leftOperand The left hand side operand.
   * @param rightOperand The right hand side operand.
   * @param prevTuple The previous tuple in the list -- needed to initialize the doubly-linked tuple list.
   * @param associatedObject The reference to the object from which this tuple was created.
   */
  public UnsignedShiftRightTuple(IVal leftOperand, IVal rightOperand, ITuple prevTuple, AptExpression associatedObject) : base(prevTuple, associatedObject)
	{
	  setupOperands(leftOperand, rightOperand);
	}
} // end UnsignedShiftRightTuple
} // end namespace
