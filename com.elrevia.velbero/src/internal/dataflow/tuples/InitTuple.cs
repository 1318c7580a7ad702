/*
 * Starts a variable's tracked life: the given variable becomes this node's result, and
 * propagateValues gives it that variable's default domain without reading any operand. constrain
 * is empty, so branch outcomes never narrow anything through an initialization.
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

public class InitTuple : ExprTuple 
{
  /// <summary>
  /// These public kind codes are not read anywhere in this class.
  /// </summary>
  public const int PARAMETER = 1;
  public const int THIS      = 2;
  public const int SUPER     = 3;
  public const int EXCEPTION = 4;

 //---------------//
  // Client API: Construction

  public InitTuple (IVar variable,
		    ITuple prevTuple,
		    AptObject associatedObject) 
    : base (variable.getValueType(), prevTuple, associatedObject)
  {
    setResultVar (variable);
  }

  //---------------//
  // Overriding API: constraint

  public override void constrain(AptValueDomain value,
				 ConstraintCollection coll) 
  { 
    // This is an assignment for INITialization
  }
  

  //---------------//
  // Overriding API: Code generation

  public override int getCode() 
    { return 33; }

  //---------------//
  // Overriding API: Analysis

  public override string mnemo() 
    { return "INIT"; }

  public override void propagateValues() {
    // The cast relies on the result set by the constructor being a Var.
    AptValueDomain def = ((Var)this.result()).defaultDomain();
    setResultValue (def);
  }
}
}
