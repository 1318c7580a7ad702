using System;
using com.ms.vjsharp.cor;
using com.elrevia.velbero.@internal.dataflow.values;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.@internal.dataflow.flowgraph;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.dataflow.flowgraph;
namespace com.elrevia.velbero.@internal.dataflow.tuples
{
	
/**
 * This class implements the IDs tuple.
 * @version	$Revision:   1.54  $
 */
public class VariableAccessTuple:Tuple {
  /// <summary>
  /// This stays null until propagateValues runs, and resultValue returns it.
  /// </summary>
  private AptValueDomain currentValue;
  private IVar variable;
  public override bool isTarget() {
    return false;
  }
  public override String mnemo() {
    return "VAR";
  }

  /**
   * Single steps through dependiences.
   * Eventually attaches the symbolic value to the value.
   */
  public override void  propagateValues() {
    // Gets the value
    currentValue = getResultValue();
    
    AptObject astObject = getAptObject();
    // If it is actually a use of a variable...
    // ...attach the symbolic representation to the value.
    if (astObject is AptExpression)
	    {
        // A variable passed by reference has its block value reset to its default domain after
        // this read, so later reads no longer see the earlier value. currentValue keeps the value
        // read before the reset.
        AptExpression astExpr = (AptExpression)astObject;
        ((ValueDomain)currentValue).setSymbolicValue(astExpr);
        
        // If a varaiable is passed by reference to a method we cannot keep track of
	      // its value anymore.
        if (astExpr.isPassedByRef())
          {
            ((BasicBlock)block).setCurrentValue(variable, (AptValueDomain)((Var)variable).defaultDomain());
          }
	    }
  }

  /// <summary>
  /// A plain read has nothing to narrow, so constraints stop here.
  /// </summary>
  [JavaFlags(0)]
  public virtual void  constrain(AptValueDomain value, com.elrevia.velbero.@internal.dataflow.flowgraph.ConstraintCollection coll) {
    /* Nothing to constrain */
  }

  public override IVar result() {
    // A read creates no new variable, so there is no result variable.
    return null;
  }
  
  public override AptValueDomain resultValue() {
    return currentValue;
  }

  public override bool transfersControl() {
    return false;
  }
  
  public override ITuple[] targets() {
    return null;
  }

  public override ITuple getTarget(int targetNumber) {
    return null;
  }

  /**
   * Gets the value for the variable in the current basic block dataflow.
   * needed because assign tuples need to use this value in a way different from
   * the method _propagate does.
   * @return The current value of the variable associated with this tuple.
   */
  [JavaFlags(16)]
  public AptValueDomain getResultValue() {
    // This reads the block's value at call time, unlike resultValue, which returns the value
    // cached by the last propagateValues.
    return ((BasicBlock)block).getCurrentValue(variable);
  }
  public override int getCode() {
    return 62;
  }

  /**
   * Constructs a variable access tuple for the given variable.
   * The backend type is computed from the given variable type
   * by calling {@link TypeConverter#convertType}.
   * @param var The variable accessed by the tuple.
   * @param prevTuple The previous tuple -- needed to initialize the doubly-linked tuple list.
   * @param associatedObject The reference to the object from which this tupel was created.
   */
  public VariableAccessTuple(IVar var, ITuple prevTuple, AptExpression associatedObject) : base(prevTuple, associatedObject)
	{
	  // The tuple has no operands. The variable is kept only here, for lookups in the block.
	  variable = var;
	}
} // end VariableAccessTuple
} // end package
