/*
 * Computes the value of an increment and, working backwards from a required result, narrows the
 * operand. propagateValues picks the operand's domain kind and calls that domain's doINC. An
 * object domain of pointer type is rebuilt with the same mask and type, and any other value passes
 * through unchanged. constrain undoes the step by applying doDEC to the required result, then
 * intersects that with the operand's current value and records it for the operand variable.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.dataflow.flowgraph;
using com.elrevia.velbero.util;
using com.elrevia.velbero.@internal;
using com.elrevia.velbero.@internal.dataflow.flowgraph;
using com.elrevia.velbero.@internal.dataflow.values;

namespace com.elrevia.velbero.@internal.dataflow.tuples
{
	
public class IncTuple : ExprTuple 
{

  //---------------//
  // Overriding API: Generic IR node

  public override string mnemo() 
    { return "INC"; }

  //---------------//
  // Overriding API: Analysis

  public override void propagateValues() {
    AptValueDomain operandVal = updateOperandValue (0);

    if (voidValues())
      return;

    AptValueDomain resVal;
    
    if (operandVal is AptIntegralDomain)
      resVal = ((AptIntegralDomain)operandVal).doINC();
    else 
    if (operandVal is AptFloatingPointDomain)
      resVal = ((AptFloatingPointDomain)operandVal).doINC();
    else
	if (operandVal is AptPointerDomain)
	    resVal = ((AptPointerDomain)operandVal).doINC();
	else
	    if (operandVal is AptNullableDomain)
		resVal = ((AptNullableDomain)operandVal).doINC();
	    else
		if (operandVal is AptObjectDomain) {
		    AptObjectDomain vals = (AptObjectDomain)operandVal;
		    AptType type = vals.frontEndType();
		    // A pointer increment keeps the same mask and type, so a new object domain is built
		    // from them; object domains that are not pointers pass through as they are.
		    if (type != null && type.isPointer()) {
			resVal = ObjectDomain.build(vals.getMask(), type, type);
		    } else {
			resVal = operandVal;
		    }
		} else
	          resVal = operandVal;
    
    setResultValue (resVal);
  }

  public override void constrain(AptValueDomain value, ConstraintCollection coll) 
  {
    if (! goodResult())
      return;

    IVal leftVar = operand(0);
    if (leftVar is IVar) {

      AptValueDomain leftVal  = operandValue(0);
      
      // Arithmetic operations are reflexive and invertable  

      if (value is AptIntegralDomain) {
	// Undoing the increment: if the result must lie in 5..9, the operand must have been in 4..8.
	// That range is then intersected with the operand's current range, for example 0..6, giving
	// 4..6.
	AptValueDomain invVal = ((AptIntegralDomain)value).doDEC();
	AptIntegralDomain leftIDM  = (AptIntegralDomain)leftVal;

	// When the increment writes back into its own operand, that variable also holds the result
	// afterwards. The current result value is therefore joined in, widening the undone range
	// before the intersect.
	if (result() == operand(0))
	  invVal = resultValue().join (invVal);
      
	ExprTuple.constrainOperand ((IVar)leftVar, invVal.intersect(leftIDM), coll);
      } else
      if (value is AptFloatingPointDomain) {
	AptValueDomain invVal = ((AptFloatingPointDomain)value).doDEC();
	AptFloatingPointDomain leftRDM  = (AptFloatingPointDomain)leftVal;

	if (result() == operand(0))
	  invVal = resultValue().join (invVal);
      
	ExprTuple.constrainOperand ((IVar)leftVar, invVal.intersect(leftRDM), coll);
      }
    }
  }

  //---------------//
  // Overriding API: Code generation

  public override int getCode() 
    { return 15; }

  //---------------//
  // Client API: Construction
  
  public IncTuple (IVal operandVal,
		   ITuple prevTuple,
		   AptExpression associatedObject)  
    : base (prevTuple, associatedObject)
  {
    setupOperand (operandVal);
  }
}
}
