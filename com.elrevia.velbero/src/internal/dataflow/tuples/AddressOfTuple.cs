/*
 * Dataflow step for taking an address: it builds the result as an object domain whose type wraps
 * the operand's front-end type, and it never narrows its operand.
 */
using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow.flowgraph;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.@internal.apt;
using com.elrevia.velbero.@internal.dataflow.flowgraph;
using com.elrevia.velbero.@internal.dataflow.values;

namespace com.elrevia.velbero.@internal.dataflow.tuples
{
  public class AddressOfTuple : ExprTuple
  {
    public override String mnemo ()
    {
      return "ADDRESS_OF"; //$NON-NLS-1$
    }

    public override void propagateValues ()
    {
      AptValueDomain baseVal = updateOperandValue(0);
      if (voidValues())
        return;
      AptType baseType = baseVal.frontEndType();
      AptType resultType = this.getTypeReference();
      if (baseType != null)
      {
        // Wraps the operand's type as the referenced type of a new kind-507 type; when the operand
        // has no front-end type, null is passed on unchanged.
        baseType = new AptTypeImpl(null, 507, baseType.getUnderlyingObject(), 
          null, baseType, 0);
      }

      // Uses mask 10, the same mask KnownMethod gives a domain for maybenull "no".
      AptValueDomain newVal = ObjectDomain.build(10, resultType, baseType);
      setResultValue(newVal);
    }

    public override void constrain ( AptValueDomain value, ConstraintCollection coll )
    {
    }

    public override int getCode ()
    {
      return 70;
    }

    public AddressOfTuple ( IVal baseVal, ITuple prevTuple, AptExpression associatedObject ) : base(prevTuple, associatedObject)
    {
      setupOperand(baseVal);
    }
  }
}
