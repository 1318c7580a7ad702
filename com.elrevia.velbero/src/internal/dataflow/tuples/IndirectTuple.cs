/*
 * Computes the value read through a pointer, which may come with a second shift operand.
 * propagateValues takes the element type of the pointer's front-end type, or of this node's own
 * type reference when the pointer type is unknown, and yields the default value for that element
 * type. If neither gives an element type, or the pointer value is not an object domain, the result
 * is the bad domain. constrain is empty.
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

public class IndirectTuple : ExprTuple {

  //---------------//
  // Overriding API: Generic IR node
  
  public override string mnemo() 
    { return "INDIRECT"; }
  
  //---------------//
  // Overriding API: Analysis

  public override void propagateValues() 
  {
    AptValueDomain pointerDom = updateOperandValue (0);

    // The shift operand exists only when the constructor received a non-null shiftVal; its value
    // is refreshed but does not affect the result.
    if (operands().Length > 1)
      updateOperandValue (1);
    
    if (voidValues())
      return;

    AptValueDomain resVal = null;
    
    if (pointerDom is AptObjectDomain) {
      AptType pointerType = ((AptObjectDomain)pointerDom).frontEndType();

      AptType selfType = this.getTypeReference();

      AptType type = null;
      if (pointerType != null) {
	type = pointerType.getElementType();
      }

      if (type == null && selfType != null) {
	type = selfType.getElementType();
      }

      if (type != null) {
	  resVal = ValueDomain.getDefault(ValueTable.translateType(type), type);
      }
    }

    if (resVal == null) {
      resVal = BadDomain.get();
    }
    
    setResultValue (resVal);
  }

  /*
   * Prohibit constraint on an rvalue operand. Only allow assignments
   * to operands
   */
  public override void constrain(AptValueDomain value, ConstraintCollection coll) 
  { 
  }

  //---------------//
  // Overriding API: Code generation

  public override int getCode() 
    { return 66; }
  
  //---------------//
  // Client API: Construction

  public IndirectTuple (IVal pointerVal,
			IVal shiftVal,
			ITuple prevTuple, 
			AptExpression associatedObject) 
    : base (prevTuple, associatedObject)
  {
    // A null shiftVal gives a node with one operand, which is why propagateValues checks
    // operands.Length.
    if (shiftVal == null)
      setupOperand (pointerVal);
    else
      setupOperands (pointerVal, shiftVal);
  }
}
}
