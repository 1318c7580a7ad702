using System;
using com.elrevia.velbero.@internal.dataflow.flowgraph;
using com.elrevia.velbero.@internal.dataflow.values;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow.flowgraph;
using com.elrevia.velbero.dataflow.values;
namespace com.elrevia.velbero.@internal.dataflow.tuples
{
	
/**
 * This class implements the SYNC tuple, representing synchronized() 
 * blocks.
 *
 * @version 	$Revision:   1.44  $
 */
public class SyncTuple:Tuple {
  /**
   * Uses a boolean to see if it's a synchronized block entry or exit.
   */
  private bool entry;
  public override int getCode() {
    return 46;
  }

  /**
   * Sync tuples are not targets.
   * @return <code>false</code>
   * @see Tuple#isTarget
   */
  public override bool isTarget() {
    return false;
  }

  /**
   * Sync tuples don't transfer control to anything.
   * @return <code>false</code>
   * @see Tuple#transfersControl
  */
  public override bool transfersControl() {
    return false;
  }

  /**
   * Sync tuples don't have targets.
   * @return <code>null</code>
   * @see Tuple#targets
   * @see Tuple#getTarget
   */
  public override ITuple[] targets() {
    // This is null rather than an empty array, so callers iterating targets must check for null.
    return null;
  }

  /**
   * Sync tuples don't have targets.
   * @return <code>null</code>
   * @see #targets
   */
  public override ITuple getTarget(int targetNumber) {
    return null;
  }

  /**
   * Sync tuples don't have a result.
   * @return <code>null</code>
   * @see Tuple#result
   */
  public override IVar result() {
    return null;
  }

  /**
   * Sync tuples don't have a result.
   * @return <code>null</code>
   * @see #result
   */
  public override AptValueDomain resultValue() {
    return null;
  }

  /**
   * Mnemonic representation of this tuple.
   * @return "<code>SYNC</code>"
   */
  public override String mnemo() {
    return "SYNC";
  }

  /**
   * Uses the values of the operands to decide where the control flow must go.
   */
  public override void  propagateValues() {
    // Entry is handled like a call, letting the block adjust its current values. That happens
    // first, so operand 0 is read after the adjustment. Exit skips this step.
    if (entry)
      ((BasicBlock)basicBlock()).updateValuesForCall();
    
    updateOperandValue(0);
  }

  /**
   * Marks the next tuple as reachable (if any).
   */
  public override void  markReachableBlocks() {
    // Control simply falls through. The last tuple in the list marks nothing.
    ITuple nen = this.getNext();

    if (nen != null)
      nen.basicBlock().setAsReachable();
  }

  public virtual bool isEntry() {
    return entry;
  }

  /**
   * Builds a sync(MonitorEnt) tuple with the specified object to be "synchronized".
   * @param syncVal The value on which lock must be obtained.
   * @param modeVal True if it's a Monitorenter false if it's a Monitorexit
   * @param prevTuple The previous tuple -- needed to initialize the doubly-linked tuple list.
   * @param associatedObject The reference to the object from which this tuple was created.
   */
  public SyncTuple(IVal syncVal, bool modeVal, ITuple prevTuple, AptObject associatedObject):base(prevTuple, associatedObject)
	{
	  // The only operand is the lock object. Entry and exit tuples differ only in the flag.
	  setupOperand(syncVal);
	  entry = modeVal;
	}

} // end SyncTuple
} // end namespace
