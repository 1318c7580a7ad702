/*
 * Evaluates a less-or-equal comparison and narrows both operands along each branch.
 * propagateValues first uses symbolic relations between two variables to answer true outright.
 * Otherwise it compares matching integral, floating-point or nullable ranges, and gives the
 * unknown boolean for any other pairing. constrain turns the branch outcome into one-sided bounds
 * on each operand through constrainForLe here and the matching helpers of GT_Tuple, GE_Tuple and
 * LT_Tuple. constrainForLe caps an operand at the other operand's highest value, with separate
 * handling for each group of value types.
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

public class LE_Tuple : ExprTuple
{
  //---------------//
  // Overriding API: Generic IR node

    public override string mnemo() 
	{ return "LE"; }

    //---------------//
    // Overriding API: Analysis

    public override void propagateValues() 
    {
	// Both operand values are refreshed before voidValues is checked, so everything below reads
	// current values.
	AptValueDomain leftVal  = updateOperandValue (0);
	AptValueDomain rightVal = updateOperandValue (1);
	
	if (voidValues())
	    return;
	
	AptValueDomain resVal;
	
	// The shortcut needs both operands to be variables and the left one's value type to be neither
	// 10 nor 11. hasSymbolicValue is asked about operand 0 with 1 and about operand 1 with 0.
	if (this.operand(0) is IVar
	    && this.operand(0).getValueType() != 10
	    && this.operand(0).getValueType() != 11
	    && this.operand(1) is IVar
	    && (hasSymbolicValue (this.operand(0), 1)
		|| hasSymbolicValue (this.operand(1), 0))
	    )

	    // there are sometimes true-only relational operations, where a symbolic value
	    // knows it is always greater that another variable.  This can't be used if
	    // any of its operators is an int or long (because there may be wrap-around
	    // involved and incorrect referential transparency on the symbol)
	    resVal = BooleanConstant.forTrue();
 	else
	    if (leftVal is AptIntegralDomain && rightVal is AptIntegralDomain) 
		resVal = ((AptIntegralDomain)leftVal).doLE((AptIntegralDomain)rightVal);
	    else
		// fp comparison with +-infinity and NaN
		if (leftVal is AptFloatingPointDomain && rightVal is AptFloatingPointDomain)
		    resVal = ((AptFloatingPointDomain)leftVal).doLE((AptFloatingPointDomain)rightVal);
		else
		    if (leftVal is AptNullableDomain && rightVal is AptNullableDomain) 
			resVal = ((AptNullableDomain)leftVal).doLE((AptNullableDomain)rightVal);
		    else
			resVal = BooleanDomain.getDefault();
	
	setResultValue (resVal);
    }

    public override void constrain(AptValueDomain value, ConstraintCollection coll) 
    {	
	if (! goodResult())
	    return;
	
	// Only a known true or false outcome can narrow anything.
	if (!(value is AptBooleanConstant))
	    return;
	
	// Make constraints for a single op if the other op has a known value
	bool whichConstraint  = ((AptBooleanConstant)value).getValue();
	IVal leftVar   = operand(0);
	AptValueDomain leftVal = operandValue(0);
	IVal rightVar  = operand(1);
	AptValueDomain rightVal = operandValue(1);
	
	if (leftVar is IVar) {
	    // On true, left <= right caps the left operand and gives the right operand a lower bound
	    // through GE. On false, left > right holds, so the GT helper bounds the left operand and
	    // the LT helper bounds the right.
	    if (whichConstraint)
		constrainForLe (false, (IVar)leftVar, leftVal, rightVal, coll);
	    else
		GT_Tuple.constrainForGt (true, (IVar)leftVar, leftVal, rightVal, coll);
	}
	
	if (rightVar is IVar) {
	    if (whichConstraint)
		GE_Tuple.constrainForGe (false, (IVar)rightVar, rightVal, leftVal, coll);
	    else
		LT_Tuple.constrainForLt (true, (IVar)rightVar, rightVal, leftVal, coll);
	}
    }

    public static void constrainForLe (bool forNE,
				      IVar op0, AptValueDomain op0v, AptValueDomain op1v,
				      ConstraintCollection coll) 
    {
	// Without both values there is no bound to apply.
	if (op0v == null || op1v == null)
	    return;
	
	// Value types 1 through 8 use integral ranges, 10 and 11 use floating-point ranges, and 21
	// uses nullable domains that wrap either kind; any other type gets no constraint.
	switch (op0.getValueType()) {
	case 1:
	case 2:
	case 3:
	case 4:
	case 5:
	case 6:
	case 7:
	case 8:
	    if (op0v is AptIntegralDomain && op1v is AptIntegralDomain) {
		ExprTuple.constrainOperand (op0, 
					    makeIntegralConstraint((AptIntegralDomain)op0v, (AptIntegralDomain)op1v), 
					    coll);
	    }
	    break;
	    
	case 10:
	case 11:
	    if (op0v is AptFloatingPointDomain && op1v is AptFloatingPointDomain) {
		ExprTuple.constrainOperand (op0, 
					    makeFloatingConstraint((AptFloatingPointDomain)op0v, 
								   (AptFloatingPointDomain)op1v), 
					    coll);
	    }
	    break;
	    
	case 21:
	    if (op0v is AptNullableDomain && op1v is AptNullableDomain) {
		AptNullableDomain ndm0 = (AptNullableDomain)op0v;
		AptNullableDomain ndm1 = (AptNullableDomain)op1v;
		if (ndm0.getValueDomain() is AptIntegralDomain &&
		    ndm1.getValueDomain() is AptIntegralDomain) {
		    
		    int mask;

		    // A constant right operand supplies its own mask unless forNE is set. Otherwise the
		    // mask combines both operands through buildBinaryMask.
		    if (ndm1.isConstant() && ! forNE) {
			mask = ndm1.getMask();
		    } else {
			mask = ((NullableDomain)ndm0).buildBinaryMask(ndm1);
		    }

		    // The rebuilt nullable domain keeps ndm0's compile-time type and wraps the narrowed
		    // inner range.
		    ExprTuple.constrainOperand (op0,
						ObjectDomain.build(mask,
								   ndm0.getCompileTimeType(),
								   makeIntegralConstraint((AptIntegralDomain)ndm0.getValueDomain(),
											  (AptIntegralDomain)ndm1.getValueDomain())), 
						coll);
		} else if (ndm0.getValueDomain() is AptFloatingPointDomain && 
			   ndm1.getValueDomain() is AptFloatingPointDomain) {

		    int mask;

		    if (ndm1.isConstant() && ! forNE) {
			mask = ndm1.getMask();
		    } else {
			mask = ((NullableDomain)ndm0).buildBinaryMask(ndm1);
		    }

		    ExprTuple.constrainOperand (op0,
						ObjectDomain.build(mask,
								   ndm0.getCompileTimeType(),
								   makeFloatingConstraint((AptFloatingPointDomain)ndm0.getValueDomain(),
											  (AptFloatingPointDomain)ndm1.getValueDomain())), 
						coll);
		}
	    }
	    break;
	}
    }
    
    //---------------//
    // Inherited API: Constraint helper methods
    
    private static AptValueDomain makeIntegralConstraint (AptIntegralDomain idm0, AptIntegralDomain idm1) 
    {
	// The allowed range runs from the smallest value of the right operand's type up to the right
	// operand's high value. For a left operand in 0..100 and a right operand in 10..40, the left
	// operand becomes 0..40.
	long l1 = idm1.minTypeValue();
	long h1 = idm1.getHighValue();
	
	return IntegralDomain.intersectRange (idm0, l1, h1);
    }
    
    private static AptValueDomain makeFloatingConstraint (AptFloatingPointDomain rdm0, 
							  AptFloatingPointDomain rdm1) 
    {
	// Floating-point values are cut the same way, from the type's minimum up to the right
	// operand's high value.
	double l1 = rdm1.minTypeValue();
	double h1 = rdm1.getHighValue();
	
	return FloatingPointDomain.intersectRange (rdm0, l1, h1);
    }
    
  //---------------//
  // Overriding API: Code generation

  public override int getCode() 
    { return 17; }

  //---------------//
  // Client API: Construction

  public LE_Tuple (IVal leftOperand, IVal rightOperand,
		   ITuple prevTuple,
		   AptExpression associatedObject) 
    : base (13, prevTuple, associatedObject)
  {
    setupOperands (leftOperand, rightOperand);
  }
}
}
