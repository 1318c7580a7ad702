using System;
using com.elrevia.velbero.@internal.dataflow.flowgraph;
using com.elrevia.velbero.@internal.dataflow.values;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow.flowgraph;
namespace com.elrevia.velbero.@internal.dataflow.tuples
{
	
/**
 * This class implements the throw tuple, that is to say, the tuple that
 * represents the throwing of an exception.
 * Refer to <a href="doc-files/tuplesYml/index.html#throw">throw.yml</a> for the semantic desctiption of this tuple type.
 * @version $Revision:   1.69  $
 * @see TupleFactory#newThrowTuple(ITuple, java.lang.Value, AptObject)
 * @see ControlTuple
 */
public class ThrowTuple:ControlTuple {
  public override String mnemo() {
    return "THROW";
  }

  /**
   * Simple operation for throw tuples: its result is the same as the
   * operand. Throw tuples always have one and only one operand.
   */
  public override void  propagateValues() {
    // Only the thrown value is recorded, and no result value is set.
    updateOperandValue(0);
  }


  /**
   * Marks the first target tuple as reachable.
   */
  public override void  markReachableBlocks() {
    /* Note: a throw exits the method should it be... */
    ITuple throwTarget = getTarget(0);

    // A null target is accepted by the constructor. In that case nothing is marked, and the
    // following tuple is never marked from here, since a throw does not fall through.
    if (throwTarget != null)
      throwTarget.basicBlock().setAsReachable();
  }
  public override int getCode() {
    return 45;
  }

  /**
   * Builds a throw value tuple.
   * @param exVal The value to be thrown.
   * @param targetTuple The target tuple of this control flow tuple.
   * @param prevTuple The previous tuple -- needed to initialize the doubly-linked tuple list.
   * @param associatedObject The reference to the object from which this tuple was created.
   */
  public ThrowTuple(IVal exVal, ITuple targetTuple, ITuple prevTuple, AptObject associatedObject):base(prevTuple, associatedObject)
	{
	  setupOperand(exVal);
	  // A throw has exactly one target, at index 0.
	  this.target = new ITuple[1];
	  target[0] = targetTuple;
	}

} // end ThrowTuple
} // end namespace
