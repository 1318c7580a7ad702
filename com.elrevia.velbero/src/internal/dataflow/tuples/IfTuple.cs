/*
 * Models a two-way conditional branch on one operand, where target 0 is taken when the condition
 * holds and target 1 otherwise. propagateValues refreshes the condition's value.
 * computeConstraints records, in the constraint table, what a true or false condition implies for
 * each target block. markReachableBlocks reads that value to decide which block can be reached.
 * Each of these reads target[0] and target[1], so the constructor must set both targets first.
 */
using com.elrevia.velbero;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.dataflow.flowgraph;
using com.elrevia.velbero.util;
using com.elrevia.velbero.@internal;
using com.elrevia.velbero.@internal.dataflow.flowgraph;
using com.elrevia.velbero.@internal.dataflow.values;

namespace com.elrevia.velbero.@internal.dataflow.tuples
{

public class IfTuple : ControlTuple 
{

  //---------------//
  // Overriding API: Generic IR node

  public override string mnemo() 
   { return "IF"; }

  //---------------//
  // Overriding API: Analysis

  public override void propagateValues() {
    // Only the operand is refreshed, because a branch has no result of its own;
    // markReachableBlocks later reads this value through operandValue(0).
    updateOperandValue (0);
  }

  public override void computeConstraints (ConstraintTable table) {
    IBasicBlock t0 = target[0].basicBlock();
    IBasicBlock t1 = target[1].basicBlock();
    
    // When both arms lead into the same block, the true and false constraints would land in that
    // one block, so none are recorded.
    if (t0 == t1) {
      return; // no constraints from constant conditionals
    }
    
    IVal cond = operand(0);
    if (cond.getValueKind() == 1) {
      
      IVar var = (IVar)cond;
      // For kind 1 the variable is a temporary, and its source expression narrows its own operands
      // for each outcome. For kinds 2 and 3 the variable itself is fixed to true in t0 and to
      // false in t1.
      switch (var.getVariableKind()) {
      case 1: {
	ExprTuple src = (ExprTuple)((ITempVariable)var).sourceTuple();
	
	ConstraintCollection tconstraints = new ConstraintCollection();
	src.constrain (BooleanConstant.forTrue(), tconstraints);
	table.include (t0, tconstraints);
	
	ConstraintCollection fconstraints = new ConstraintCollection();
	src.constrain (BooleanConstant.forFalse(), fconstraints);
	table.include (t1, fconstraints);
	
	break;
      }
      case 2:
      case 3: {	
	int i = ((Var)var).getVarIndex();
	
 	table.include (t0, i, BooleanConstant.forTrue());
 	table.include (t1, i, BooleanConstant.forFalse());
	
	break;
      }
      }
    }
  }

  public override void markReachableBlocks() {
    AptValueDomain value = operandValue (0);
    
    if (value is AptBooleanConstant) {
      if (((AptBooleanConstant)value).getValue()) {
	getTarget(0).basicBlock().setAsReachable();
      } else {
	getTarget(1).basicBlock().setAsReachable();
      }
    } else {
      // If the condition is not a known boolean constant, both arms stay possible.
      getTarget(0).basicBlock().setAsReachable();
      getTarget(1).basicBlock().setAsReachable();
    }
  }

  //---------------//
  // Overriding API: Code generation

  public override int getCode() 
    { return 41; }

  //---------------//
  // Client API: Construction

  public IfTuple (IVal condVal, 
		  ITuple yesBranch, ITuple noBranch,
		  ITuple prevTuple,
		  AptObject associatedObject) 
    : base (prevTuple, associatedObject)
  {
    setupOperand (condVal);
    
    target = new ITuple [2];
    target[0] = yesBranch;
    target[1] = noBranch;
  }

}
}
