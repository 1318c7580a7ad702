/*
 * Evaluates a type test against the type taken from the instanceof expression at construction, and
 * narrows the tested variable when the test holds. propagateValues gives a boolean constant when
 * the operand's value settles the test, and the unknown boolean otherwise. constrain acts on the
 * true branch only. There it intersects an object domain operand of kind 2 or 3 with an object
 * domain built with mask 8 for the checked type, and pushes the result for that variable.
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

public class InstanceofTuple : ExprTuple {

  /// <summary>
  /// Set once in the constructor and compared against the operand's front-end type.
  /// </summary>
  private AptType checkedType;

  //---------------//
  // Overriding API: Generic IR node
  
  public override string mnemo() 
    { return "IOF"; }

  //---------------//
  // Overriding API: Analysis

  public override void propagateValues() {
    AptValueDomain value = updateOperandValue (0);

    if (voidValues())
      return;

    AptValueDomain resVal = BooleanDomain.getDefault();

    // An integral value is judged by exact type equality, giving true for the same type and false
    // otherwise; without a front-end type the result stays unknown.
    if (value is AptIntegralDomain) {

      if (value.frontEndType() != null)
	if (value.frontEndType().Equals(checkedType))
	  resVal = BooleanConstant.forTrue();
	else
	  resVal = BooleanConstant.forFalse();
    } else if (value is AptObjectDomain) {
	AptObjectDomain vd = (AptObjectDomain)value;
	// A value that cannot be non-null always gives false. A true result needs both a derived type
	// and no chance of null, so a possibly-null value of the right type stays unknown.
	if (! vd.mayBeNonNull()) {
	    resVal = BooleanConstant.forFalse();
	} else if (vd.frontEndType() != null && vd.frontEndType().isDerivedFrom(checkedType) && ! vd.mayBeNull()) {
	    resVal = BooleanConstant.forTrue();
	}
    }
	
    
    setResultValue (resVal);
  }
  
  public override void constrain(AptValueDomain value, ConstraintCollection coll) 
  {
    if (! goodResult())
      return;
    
    if (!(value is AptBooleanConstant))
      return;
    
    bool whichConstraint  = ((AptBooleanConstant)value).getValue();
    
    IVal argument  = operand (0);
    AptValueDomain comparedToValue  = operandValue (0);

    if (argument is Var) {
      Var variable = (Var)argument;
      if (variable.getVariableKind() == 2 ||
	  variable.getVariableKind() == 3) {
	// The false branch adds no constraint, so only a passed test narrows the variable.
	if (whichConstraint) {
	  if (comparedToValue is AptObjectDomain) {

	    AptValueDomain objDomain;
	    AptObjectDomain od = (AptObjectDomain)comparedToValue;
	    objDomain = od.intersect(ObjectDomain.build(8, checkedType, checkedType));

	    coll.push (variable, objDomain);
	  }
	}
      }
    } 
  }
  //---------------//
  // Overriding API: Code generation

  public override int getCode() 
    { return 9; }
    
  //---------------//
  // Client API: Construction

  public InstanceofTuple (IVal operand,
			  ITuple prevTuple,
			  AptInstanceofExpression associatedObject) 
    : base (13, prevTuple, associatedObject)
  {
    checkedType = associatedObject.getCheckedType();
    setupOperand (operand);
   }
}
}
