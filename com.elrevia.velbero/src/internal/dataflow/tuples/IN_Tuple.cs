/*
 * Evaluates a test of whether an integral value is a member of an array-object set, and narrows
 * the set variable along each branch. propagateValues hands the work to the set domain's doIN when
 * both operand values have the right kinds, and otherwise falls back to the default boolean.
 * constrain receives the boolean outcome of a branch. When the right operand is a variable, it
 * passes that outcome to constrainForIn, which copies the set domain and adds or removes the
 * single member value.
 */
using System.Reflection;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.dataflow.flowgraph;
using com.elrevia.velbero.util;
using com.elrevia.velbero.@internal;
using com.elrevia.velbero.@internal.dataflow.flowgraph;
using com.elrevia.velbero.@internal.dataflow.values;

namespace com.elrevia.velbero.@internal.dataflow.tuples
{

public class IN_Tuple : ExprTuple 
{

  //---------------//
  // Overriding API: Generic IR node

  public override string mnemo() 
    { return "IN"; }

  //---------------//
  // Overriding API: Analysis

  public override void propagateValues() 
  {
    AptValueDomain leftVal  = updateOperandValue(0);
    AptValueDomain rightVal = updateOperandValue(1);

    if (voidValues())
	return;

    AptValueDomain resVal;
    
    // Any other pairing of operand kinds gives the unknown boolean, so neither branch is ruled
    // out.
    if (leftVal is AptIntegralDomain && rightVal is AptArrayDomain)
      resVal = ((AptArrayDomain)rightVal).doIN ((AptIntegralDomain)leftVal);
    else
      resVal = BooleanDomain.getDefault();
    
    setResultValue (resVal);
  }
  
  /*
   * Constraint domain to match a single constant when LHS operand is a
   * variable and value is a boolean constant. IN_Tuple operator will
   * have returned appropriate boolean constant to trigger flow of
   * constraints. 
   */
  public override void constrain(AptValueDomain value, ConstraintCollection coll) 
  {
    if (! goodResult())
      return;
    
    if (!(value is AptBooleanConstant))
      return;
    
    // Make constraints for a single op if the other op has a known value
    bool whichConstraint  = ((AptBooleanConstant)value).getValue();
    AptValueDomain leftVal   = operandValue(0);
    IVal           rightVar  = operand(1);
    AptValueDomain rightVal  = operandValue(1);

    // Only the set operand is narrowed; the member operand gets no constraint here.
    if (rightVar is IVar)
      constrainForIn ((IVar)rightVar, rightVal, leftVal, coll, whichConstraint);
  }

  public static void constrainForIn (IVar @set, 
				     AptValueDomain setDomain, AptValueDomain mbrDomain,
				     ConstraintCollection coll, bool contains) {
	  
    if (mbrDomain.isIntegral() && setDomain is AptArrayDomain) {
      long low = ((AptIntegralDomain)mbrDomain).getLowValue();
      long high = ((AptIntegralDomain)mbrDomain).getHighValue();
      
      // A constraint is made only when the member is a single value. With a range such as 3..5 it
      // is unknown which element to add or remove. With low == high == 4, the copy gains element 4
      // on the true outcome and loses it on the false one.
      if (low == high) {
	// Object.MemberwiseClone is protected, so it is called through reflection to make a shallow
	// copy of setDomain; addElement or removeElement is then applied to that copy.
	AptArrayDomain objDomain = (AptArrayDomain)typeof(object)
	  .GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic)
	  .Invoke(setDomain, null);

	if (contains)
	  objDomain.addElement(low);
	else
	  objDomain.removeElement(low);
	
	constrainOperand (@set, objDomain, coll);
      }
    }
  }
  
  //---------------//
  // Overriding API: Code generation

  public override int getCode() 
    { return 65; }

  //---------------//
  // Client API: Construction
  
  public IN_Tuple (IVal leftOperand, IVal rightOperand,
		   ITuple prevTuple,
		   AptExpression associatedObject)  
    : base (13, prevTuple, associatedObject)
  {
    setupOperands (leftOperand, rightOperand);
  }
}
}
