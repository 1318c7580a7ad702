/*
 * Marks a jump destination that carries no values, constraints or control arcs of its own. It
 * counts as a flow-graph target only when isUsed says so, and it returns null for targets, result
 * and result value. When it is reached, it passes reachability on to the block of the next node. A
 * label may point to another label through its redirection, and may carry a name that is printed
 * in front of its text.
 */
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.dataflow.flowgraph;
using com.elrevia.velbero.util;
using com.elrevia.velbero.@internal;

namespace com.elrevia.velbero.@internal.dataflow.tuples
{

/*
  A tuple containing no flow.
     1. NO values
     2. NO constraints
     3. NO control arcs
*/
public class LabelTuple : Tuple {

  //---------------//
  // Overriding API: Flow graph contribution

  public override bool isTarget()
    { return isUsed(); }
  
  /// <summary>
  /// Control falls through to the next node, which is why markReachableBlocks marks the block of
  /// getNext.
  /// </summary>
  public override bool transfersControl()
    { return false; }
  
  /// <summary>
  /// Callers get null rather than an empty array, so they must check for null before iterating.
  /// </summary>
  public override ITuple[] targets()
    { return null; }


  public override ITuple getTarget (int targetNumber)
    { return null; }
  
  //---------------//
  // Overriding API: Data

  public override IVar result()
    { return null; }

  public override AptValueDomain resultValue()
    { return null; }

  //---------------//
  // Overriding API: Generic IR node

  public override string mnemo() 
    { return "LABEL"; }

  //---------------//
  // Inherited API: Tuple expansion

  private LabelTuple redirection;

  public LabelTuple getRedirection()
    { return redirection; }

  public virtual void setRedirection (LabelTuple t)
    { redirection = t; }
  
  //---------------//
  // Overriding API: Analysis

  public override void propagateValues()
    {}

  public override void markReachableBlocks() {
    ITuple next = getNext();
    
    // The last node in a sequence has no next node, so nothing is marked.
    if (next != null) {
      next.basicBlock().setAsReachable();
    }
  }
  
  //---------------//
  // Overriding API: Code generation
  
  public override int getCode()
    { return 40;}

  //---------------//
  // Client API: Construction
  
  public LabelTuple (ITuple prevTuple, com.elrevia.velbero.apt.AptObject associatedObject)
    : base (prevTuple, associatedObject)
  {
  }
  
  //---------------//
  // Substitutable representation
  
  private string myName;

  public LabelTuple (ITuple prevTuple, com.elrevia.velbero.apt.AptObject associatedObject, string name) 
    : base (prevTuple, associatedObject)
  {
      myName = name;
  }

  public override string ToString ()
  {
      // An unnamed label prints exactly as the base tuple; a named one prints its name, a space,
      // then the base text.
      if (myName == null) {
	  return base.ToString ();
      }
      return new java.lang.StringBuffer ().append (myName).append (" ").append (base.ToString ()).ToString ();
  }
}
}
