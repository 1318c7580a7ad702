using System;
using com.elrevia.velbero.@internal.dataflow.flowgraph;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow.flowgraph;
namespace com.elrevia.velbero.@internal.dataflow.tuples
{

/**
 * Represents a <code>switch</code> matched by the JLS (sec. 15.10).
 * A default label can be set by {@link #setDefaultLabel(LabelTuple)}.
 * Cases can be pushed using {@link #pushCase(LabelTuple,Value)}.
 * @version $Revision:   1.38  $
 * @see TupleFactory#newSwitchTuple(Value, Tuple, Tuple, AptObject)
 * @see ControlTuple
 */
public class SwitchTuple:ControlTuple {
  /**
   * Flags if a <code>default</code> case was set.
   */
  private bool defaultSet;
  public override String mnemo() {
    return "SWITCH";
  }

  /**
   * Uses the values of the operands to decide where the flow of execution will go.
   * The order of propagation is from left to right.
   */
  public override void  propagateValues() {
    // Operand 0 is the switch expression and operands 1..n are the case values. Every operand gets
    // a value here, so computeConstraints and markReachableBlocks must run only after this.
    for (int i=0; i<this.operandArray.Length; i++) {
      updateOperandValue(i);
    }
  }

  public override void  computeConstraints(com.elrevia.velbero.@internal.dataflow.flowgraph.ConstraintTable table) {
    // Operand i pairs with target i for i >= 1. Target 0 is the default label, or the end label
    // while no default is set. When the expression is not a variable, no constraint is added.
    IVal v = operand(0);

    /* If the switch expression is a variable, try to be smarter */
    if (v.getValueKind() == 1)
      {
	IVar var = (IVar)v;
	int varKind = var.getVariableKind();
	// The operand count stands in for the target count because pushCase always grows both arrays
	// together.
	int noTargets = operands().Length;
	
	if (varKind == 1)
	  {
	    /* If the variable is a tmp variable try to get the expression
	     * that computed it.
	     */
	    ExprTuple expr = (ExprTuple)((ITempVariable)var).sourceTuple();
	    
	    /* For each target of the matched tuple, call the constrain
	     * method, and merge the constraints obtained into the table.
	     */
	    for (int target = 1; target < noTargets; target++)
	      {
		/* Targets that are the default label are not constrained.
		 */
		if (this.getTarget(target) == this.getTarget(0))
		  {
		    // A case whose label is the very same tuple as target 0 (a reference comparison)
		    // shares the default's block. It is given no case constraint.
		    continue;
		  }
		
		// Each target gets a fresh collection, so constraints from one case never reach another
		// case's block.
		ConstraintCollection coll = new ConstraintCollection();
		
		// The temporary's source expression turns "result equals this case value" into constraints
		// on its own operands.
		expr.constrain(operandValue(target), coll);
		table.include(getTarget(target).basicBlock(), coll);

	      } // endfor target
	  }
	else if (varKind == 2 || varKind == 3)
	  {
	    /* The variable is a local variable or a field. Include a constraint
	     * that the variable has the value value() assigned in each branch
	     * that is not the default. 
	     */
	    int varNumber = ((Var)var).getVarIndex();

	    for (int target = 1; target < noTargets; target++)
	      {
		/* As above, the default label is left to back-ends, thus only cases
		 * are constrained. 
		 */
		if (this.getTarget(target) == this.getTarget(0))
		  {
		    continue;
		  }
			
		// For a local or field, the constraint is direct: in the case block the variable equals
		// the case value.
		table.include(getTarget(target).basicBlock(), varNumber, operandValue(target));
	      }
	  }
      }
  }

  /**
   * Adds a tuple <code>{@link LabelTuple}.case label:</code> and a matched tuple
   * to this switch.
   * @param label The label of code of this case.
   * @param expr The constant value matched by this case.
   */
  public virtual void  pushCase(LabelTuple label, IVal expr) {
    
    // After the constructor the arrays hold one slot, reserved for the default or end label, so
    // the first case lands at index 1. Three pushes give a length of 4.
    int noOperands = target.Length;
    
    // Both arrays are reallocated and copied on every push. Building n cases therefore costs about
    // n*n/2 copies.
    ITuple[] newTargetArray = new ITuple[noOperands+1];
    IVal[] newOperandArray = new IVal[noOperands+1];
    for (int i=0; i<noOperands; i++)
      {
	newTargetArray[i] = target[i];
	newOperandArray[i] = operandArray[i];
      }
    
    newTargetArray[noOperands] = label;
    newOperandArray[noOperands] = expr;
    
    target = newTargetArray;
    operandArray = newOperandArray;
  }

  /**
   * Identifies a <code>LabelTuple</code> as the default case..
   * @param theDefaultLabel The default case label.
   */
  public virtual void  setDefaultLabel(LabelTuple theDefaultLabel) {
    // This replaces the end label given to the constructor. Before this call defaultLabel()
    // returns that end label, not null, so use hasDefault() to tell the two apart.
    target[0] = theDefaultLabel;
    defaultSet = true;
  }

  /**
   * Returns a <code>Tuple</code> representing the default case, or <code>null</code>
   * if there is not default case.
   * @return The default label tuple, or <code>null</code>.
   */
  public virtual ITuple defaultLabel() {
    return target[0];
  }

  /**
   * Checks if there is a <code>default</code> case.
   * @return <code>true</code> if a default: case was set, <code>false</code> otherwise.
   */
  public virtual bool hasDefault() {
    return defaultSet;
  }

  /**
   * Marks the initial block as reachable and the targets that can
   * be satisfied are marked as reachable.
   */
  public override void  markReachableBlocks() {
    // Target 0 is always reachable because no case might match.
    getTarget(0).basicBlock().setAsReachable();

    AptValueDomain domain = operandValue(0);

    // When the switch value is not integral, nothing can be ruled out, so every case is reachable.
    if (domain is AptIntegralDomain)
      {
	AptIntegralDomain key = (AptIntegralDomain)domain;

	for (int i=1 ; i<this.targets().Length ; ++i)
	  {
	    domain = operandValue(i);

	    if (domain is AptIntegralDomain)
	      {
		AptIntegralDomain tgt = (AptIntegralDomain)domain;

		// A case stays reachable only if the two ranges overlap and no bit is known one in one
		// value and known zero in the other. For example, a key in [0,3] against case 5 fails the
		// range test.
		if (key.getLowValue()   <= tgt.getHighValue() &&
		    key.getHighValue()  >= tgt.getLowValue() &&
		    (key.getOnesBitMask() & tgt.getZeroBitMask()) == 0 &&
		    (tgt.getOnesBitMask() & key.getZeroBitMask()) == 0)
		  {
		    getTarget(i).basicBlock().setAsReachable();
		  }
	      }
	    else
	      {
		// A case value that is not integral cannot be compared, so it is kept reachable.
		getTarget(i).basicBlock().setAsReachable();
	      }
	  }
      }
    else
      {
	for (int i=1 ; i<this.targets().Length ; ++i)
	  {
	    if (getTarget(i).basicBlock() != null)
	      getTarget(i).basicBlock().setAsReachable();
	  }
      }
  }

  public override int getCode() {
    return 42;
  }

  /**
   * Builds a switch tuple with the given expression and
   * end label tuple.
   * @param expr The matching expression.
   * @param end The label tuple where cases jump.
   * @param prevTuple The previous tuple in the list -- needed to initialize the doubly-linked tuple list.
   * @param associatedObject The reference to the object from which this tuple was created.
   */
  public SwitchTuple(IVal expr, ITuple end, ITuple prevTuple, AptObject associatedObject) : base(prevTuple, associatedObject)
	{		
	  // Operand 0 and target 0 are set together, so both arrays start with length 1.
	  setupOperand(expr);
	  this.target = new ITuple[1];
	  target[0] = end;
	  defaultSet = false;
	}

} // end SwitchTuple
} // end namespace
