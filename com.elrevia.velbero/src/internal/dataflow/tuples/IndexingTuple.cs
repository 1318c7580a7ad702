/*
 * Models reading an array element. It records the range the index variable must lie in after the
 * access and gives the result the default value for its type. propagateValues takes an integral
 * index held in a user variable of kind 2 or 3 and clips it. It clips to the bounds of the array's
 * first dimension, or to a default array-index range when no array type with dimensions is known.
 * The clipped range is stored as the index variable's current value in this block. constrain is
 * empty, so branches never narrow either operand through this node.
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

public class IndexingTuple : ExprTuple
{

  //---------------//
  // Overriding API: Generic IR node

  public override string mnemo() 
    { return "IDX"; }

  //---------------//
  // Overriding API: Analysis

  public override void propagateValues() {
    updateOperandValue (0);
    AptValueDomain index = updateOperandValue (1);

    if (voidValues())
      return;

    AptValueDomain resVal;

    IVal right = operand (1);
    
    // Only user variables are narrowed; any other index operand leaves the block's values
    // unchanged.
    if (right is UserVariable) {
      UserVariable rightVariable = (UserVariable)right;
      switch (rightVariable.getVariableKind()) {
      case 2:
      case 3: {
	if (index is AptIntegralDomain) {
	  AptIntegralDomain indexVal = (AptIntegralDomain)index;
	  
	  // We know little about actual value of index.
	  // For multi-dimension arrays, we should try to see if
	  // this tuple defines which dimension is being indexed,
	  // for  now just use the defaults values to back this.
	  
   	  AptType arrayType = null;
	  IVal left = operand (0);
	  if (left is UserVariable) {
	    UserVariable arrayVariable = (UserVariable)left;
	    if (arrayVariable.getVariable() != null)
	      arrayType = arrayVariable.getVariable().getType();
	  }
	  
	  // Only dimension 0's bounds are used, even for arrays with more dimensions. With bounds 0..9
	  // and an index known to be -5..20, the index is 0..9 for the code that follows.
	  if (arrayType != null && arrayType.getNumberOfArrayDimensions() > 0) {
	    indexVal  = (AptIntegralDomain)indexVal.intersect (new I4Domain (arrayType.getLowArrayBound(0),
									   arrayType.getHighArrayBound(0), 
									   0, 0));
	  } else
	    indexVal  = (AptIntegralDomain)indexVal.intersect (IntegralDomain.defaultDomainForArrayIndex());
	  
	  ((BasicBlock)block).setCurrentValue (rightVariable, indexVal);
	}
	break;
      }
      }
    }
	  
    // The element value itself is not tracked, so the result is always the default domain for this
    // node's back-end type and the expression's runtime type.
    resVal = ValueDomain.getDefault (backEndType(), ((AptExpression)getAptObject()).getRuntimeType());
    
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
    { return 25; }

  //---------------//
  // Client API: Construction
  
  public IndexingTuple (IVal leftOperand, IVal rightOperand,
			ITuple prevTuple,
			AptExpression associatedObject)  
    : base (prevTuple, associatedObject)
  {
    setupOperands (leftOperand, rightOperand);
  }
}
}
