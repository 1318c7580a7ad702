/*
 * Dataflow step for addition. propagateValues picks an add rule from the runtime classes of both
 * operand domains and stores its result, or BadDomain when no rule fits. constrain then works
 * backwards, narrowing each variable operand from the result and the other operand's value.
 */
using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow.flowgraph;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.@internal.dataflow.flowgraph;
using com.elrevia.velbero.@internal.dataflow.values;

namespace com.elrevia.velbero.@internal.dataflow.tuples
{
  public class AddTuple : ExprTuple
  {
    public override String mnemo ()
    {
      return "ADD"; //$NON-NLS-1$
    }

    public override void propagateValues ()
    {
      AptValueDomain val1 = updateOperandValue(0);
      AptValueDomain val2 = updateOperandValue(1);
      if (voidValues())
        return;

      AptValueDomain resultVal;
      // Order matters: matching domain pairs, and a pointer plus an integral, are tried before the
      // generic object cases, so a pointer domain with an integral right operand never reaches the
      // frontEndType check below.
      if (val1 is AptIntegralDomain && val2 is AptIntegralDomain)
      {
        resultVal = ((AptIntegralDomain)val1).doADD((AptIntegralDomain)val2);
      }
      else if (val1 is AptFloatingPointDomain && val2 is AptFloatingPointDomain)
      {
        resultVal = ((AptFloatingPointDomain)val1).doADD((AptFloatingPointDomain)val2);
      }
      else if (val1 is AptArrayDomain && val2 is AptArrayDomain){
        resultVal = ((AptArrayDomain)val1).doADD((AptArrayDomain)val2);
      }
      else if (val1 is AptPointerDomain && val2 is AptIntegralDomain)
      {
        resultVal = ((AptPointerDomain)val1).doADD((AptIntegralDomain)val2);
      }
      else if (val1 is AptNullableDomain && val2 is AptNullableDomain)
      {
        resultVal = ((AptNullableDomain)val1).doADD((AptNullableDomain)val2);
      }
      else if (val1 is AptObjectDomain)
      {
        AptObjectDomain obj1 = (AptObjectDomain)val1;
        // A string on the left is concatenated with any right operand; a constant string domain is
        // handled as a StringConstant, and any other as a StringDomain.
        if (((AptObjectDomain)val1).isStringDomain()) {
          if (val1.isConstant()) {
            resultVal = ((StringConstant)val1).doADD(val2);
          } else {
            resultVal = ((StringDomain)obj1).doADD(val2);
          }
        } else if (val2 is AptIntegralDomain) {
          AptType type = obj1.frontEndType();
          // A pointer-typed object plus an integer keeps the pointer's mask and type; the offset
          // itself is not tracked.
          if (type != null && type.isPointer()) {
            resultVal = ObjectDomain.build(obj1.getMask(), type, type);
          } else {
            resultVal = BadDomain.get();
          }
        } else  {
          resultVal = BadDomain.get();
        }
      }
      else if (val2 is AptObjectDomain)
      {
        AptObjectDomain obj2 = (AptObjectDomain)val2;
        // Mirrors the left-hand case: the string is on the right, so its doADDLeft is used to keep
        // the operand order.
        if (obj2.isStringDomain())
        {
          if (val2.isConstant()) {
            resultVal = ((StringConstant)val2).doADDLeft(val1);
          } else {
            resultVal = ((StringDomain)val2).doADDLeft(val1);
          }
        }
        else if (val1 is AptIntegralDomain)
        {
          AptType type = obj2.frontEndType();
          if (type != null && type.isPointer()) {
            resultVal = ObjectDomain.build(obj2.getMask(), type, type);
          } else {
            resultVal = BadDomain.get();
          }
        }
        else
        {
          resultVal = BadDomain.get();
        }
      }
      else
      {
        // Any pairing that no branch above accepts yields BadDomain.
        resultVal = BadDomain.get();
      }
      setResultValue(resultVal);
    }

    public override void constrain ( AptValueDomain value, ConstraintCollection coll )
    {
      // Nothing is narrowed unless the forward step produced a usable result.
      if (goodResult() == false)
        return;

      IVal arg1 = operand(0);
      AptValueDomain val1 = operandValue(0);
      IVal arg2 = operand(1);
      AptValueDomain val2 = operandValue(1);

      // Both operands are tried in turn, each narrowed by the other's value; constants and other
      // operands that are not variables are skipped.
      if (arg1 is IVar)
        constrain(value, (IVar)arg1, val1, val2, coll);
      if (arg2 is IVar)
        constrain(value, (IVar)arg2, val2, val1, coll);
    }

    private static void constrain ( AptValueDomain value, IVar op0, AptValueDomain op0v, AptValueDomain op1v, ConstraintCollection coll )
    {
      // Narrowing stops if the result or either operand has no domain. Results other than
      // integral, floating-point and nullable, such as string concatenations, narrow nothing.
      if (op0v == null || op1v == null || value == null)
        return;

      AptValueDomain newVal;
      if (value is AptIntegralDomain)
      {
        // Only a constant other operand is used: op0 must lie in the result minus op1, intersected
        // with op0's current domain. For example, with result [5,10], op1 constant 3 and op0
        // [0,100], the subtraction gives [2,7] and the intersection keeps [2,7].
        if (op1v.isConstant())
        {
          // These casts assume both operands have the same domain class as the result.
          AptIntegralDomain dest = (AptIntegralDomain)value;
          AptIntegralDomain val0 = (AptIntegralDomain)op0v;
          AptIntegralDomain val1 = (AptIntegralDomain)op1v;

          AptIntegralDomain subVal = dest.doSUB(val1);
          newVal = subVal.intersect(val0);
          constrainOperand(op0, newVal, coll);
        }
      }
      else if (value is AptFloatingPointDomain)
      {
        if (op1v.isConstant())
        {
          AptFloatingPointDomain dest = (AptFloatingPointDomain)value;
          AptFloatingPointDomain val0 = (AptFloatingPointDomain)op0v;
          AptFloatingPointDomain val1 = (AptFloatingPointDomain)op1v;

          AptFloatingPointDomain subVal = dest.doSUB(val1);
          newVal = subVal.intersect(val0);
          constrainOperand(op0, newVal, coll);
        }
      }
      else if (value is AptNullableDomain)
      {
        if (op1v.isConstant())
        {
          AptNullableDomain dest = (AptNullableDomain)value;
          AptNullableDomain val0 = (AptNullableDomain)op0v;
          AptNullableDomain val1 = (AptNullableDomain)op1v;

          AptValueDomain subVal = dest.doSUB(val1);
          newVal = subVal.intersect(val0);
          constrainOperand(op0, newVal, coll);
        }
      }
    }

    public override int getCode ()
    {
      return 4;
    }

    public AddTuple ( IVal leftOperand, IVal rightOperand, ITuple prevTuple, AptExpression associatedObject ) : base(prevTuple, associatedObject)
    {
      setupOperands(leftOperand, rightOperand);
    }
  }
}
