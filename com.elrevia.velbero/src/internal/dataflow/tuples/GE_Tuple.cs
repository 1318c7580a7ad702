/*
 * Implements the greater-or-equal comparison tuple. propagateValues refreshes both operand values
 * and lets voidValues handle undefined or empty inputs. Otherwise it asks the domain kind the
 * operands share (integral, floating-point or nullable) to compute the boolean result. constrain
 * works backward from a known boolean outcome and narrows each variable operand. It picks between
 * its own constrainForGe and the helpers of the LT, LE and GT tuples, depending on the outcome and
 * on which side the operand is. constrainForGe bounds op0 from op1's low value up to the type
 * maximum.
 */
using System;
using com.elrevia.velbero;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow.flowgraph;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.@internal.dataflow.flowgraph;
using com.elrevia.velbero.@internal.dataflow.values;
namespace com.elrevia.velbero.@internal.dataflow.tuples
{
	
	using ConstraintCollection = com.elrevia.velbero.@internal.dataflow.flowgraph.ConstraintCollection;
	
	using BooleanConstant = com.elrevia.velbero.@internal.dataflow.values.BooleanConstant;
	using BooleanDomain = com.elrevia.velbero.@internal.dataflow.values.BooleanDomain;
	using FloatingPointDomain = com.elrevia.velbero.@internal.dataflow.values.FloatingPointDomain;
	using IntegralDomain = com.elrevia.velbero.@internal.dataflow.values.IntegralDomain;
	using NullableDomain = com.elrevia.velbero.@internal.dataflow.values.NullableDomain;
	using ObjectDomain = com.elrevia.velbero.@internal.dataflow.values.ObjectDomain;
	using ValueDomain = com.elrevia.velbero.@internal.dataflow.values.ValueDomain;
	using AptExpression = com.elrevia.velbero.apt.AptExpression;
	
	public class GE_Tuple:ExprTuple
	{
		override public System.String mnemo()
		{
			return "GE";
		}
		override public void  propagateValues()
		{
			// Both values are refreshed before voidValues, which reads operandValue, so that check
			// sees current values.
			AptValueDomain op0v = updateOperandValue(0);
			AptValueDomain op1v = updateOperandValue(1);
			
			if (voidValues())
			{
				return ;
			}
			AptValueDomain v3;
			// When both operands are variables, operand 0's value type is neither 10 nor 11, and
			// hasSymbolicValue matches either operand against the other, the result is the
			// constant true and the domains are not consulted. Otherwise the domains decide, and
			// operands of differing domain kinds get BooleanDomain's default.
			if (operand(0) is IVar && operand(1) is IVar && operand(0).getValueType() != 10 && operand(0).getValueType() != 11 && (hasSymbolicValue(operand(0), 1) || hasSymbolicValue(operand(1), 0)))
			{
				v3 = BooleanConstant.forTrue();
			}
			else if (op0v is AptIntegralDomain && op1v is AptIntegralDomain )
				v3 = ((AptIntegralDomain) op0v).doGE((AptIntegralDomain) op1v);
			else if (op0v is AptFloatingPointDomain && op1v is AptFloatingPointDomain )
				v3 = ((AptFloatingPointDomain) op0v).doGE((AptFloatingPointDomain) op1v);
			else if (op0v is AptNullableDomain && op1v is AptNullableDomain )
				v3 = ((AptNullableDomain) op0v).doGE((AptNullableDomain) op1v);
			else
				v3 = BooleanDomain.getDefault();
			
			setResultValue(v3);
		}
		
		/// <summary>Given a target value, constrain the operands to produce that value
		/// </summary>
		public override void  constrain(AptValueDomain value, ConstraintCollection coll)
		{
			// Nothing is narrowed unless this tuple holds a usable result and the wanted outcome
			// is a boolean constant.
			if (!goodResult())
				return ;
			
			if (!(value is AptBooleanConstant))
				return ;
			
			bool val = ((AptBooleanConstant) value).getValue();
			
			IVal op0 = operand(0);	
			AptValueDomain op0Val = operandValue(0);
			IVal op1 = operand(1);	
			AptValueDomain op1Val = operandValue(1);
			
			if (op0 is IVar)
			{
				// True means op0 >= op1, which constrainForGe handles; false means op0 < op1,
				// which goes to LT_Tuple with forNE set to true.
				if (val)
					constrainForGe(false, (IVar) op0, op0Val, op1Val, coll);
				else
					LT_Tuple.constrainForLt(true, (IVar) op0, op0Val, op1Val, coll);
			}
			
			// Now the same case for the other operand.
			if (op1 is IVar)
			{
				// The second operand is narrowed from its own side with the values swapped: true
				// means op1 <= op0, and false means op1 > op0.
				if (val)
					LE_Tuple.constrainForLe(false, (IVar) op1, op1Val, op0Val, coll);
				else
					GT_Tuple.constrainForGt(true, (IVar) op1, op1Val, op0Val, coll);
			}
		}
		
		// Given a result and an operand, constrain a following expression.
		// Empty values are also used to narrow the value of op0.
		
        public static void  constrainForGe(bool forNE, IVar op0, AptValueDomain op0v, AptValueDomain op1v, ConstraintCollection coll)
		{
			// A missing value on either side leaves coll untouched.
			if (op0v == null || op1v == null)
				return ;
			
			// Value types 1 to 8 take the integral path, 10 and 11 the floating-point path, and 21
			// the nullable path; any other type, or domains of the wrong kind, add no constraint.
			switch (op0.getValueType())
			{
				
				case 1: 
                case 2:
                case 3:
                case 4:
                case 5:
                case 6:
                case 7:
                case 8:
    				if (!(op0v is AptIntegralDomain && op1v is AptIntegralDomain))
				    break;

    				constrainOperand(op0, makeIntegralConstraint((AptIntegralDomain) op0v, (AptIntegralDomain) op1v), coll);
                				break;

				case 10: 
                case 11:
                    if (!(op0v is AptFloatingPointDomain && op1v is AptFloatingPointDomain))
				        break;

    				constrainOperand(op0, makeFloatingConstraint((AptFloatingPointDomain) op0v, (AptFloatingPointDomain) op1v), coll);
                    break;

				case 21:
                    if (!(op0v is AptNullableDomain && op1v is AptNullableDomain))
				        break;

    				// For nullable operands the inner domains are narrowed and then wrapped again
    				// with ObjectDomain.build, keeping op0's compile-time type. Inner domains that
    				// are neither both integral nor both floating-point add nothing.
    				AptNullableDomain ndom = (AptNullableDomain) op0v;
    				AptNullableDomain nC = (AptNullableDomain) op1v;
    				
    				if (!(ndom.getValueDomain() is AptIntegralDomain && nC.getValueDomain() is AptIntegralDomain))
    				{
    					if (ndom.getValueDomain() is AptFloatingPointDomain && nC.getValueDomain() is AptFloatingPointDomain)
    					{
    						// The mask is op1's own when op1 is constant and forNE is false;
    						// otherwise buildBinaryMask builds it from both operands.
    						int newMask = nC.isConstant() && !forNE?nC.getMask():((NullableDomain) ndom).buildBinaryMask(nC);
    						constrainOperand(op0, ObjectDomain.build(newMask, ndom.getCompileTimeType(), makeFloatingConstraint((AptFloatingPointDomain) ndom.getValueDomain(), (AptFloatingPointDomain) nC.getValueDomain())), coll);
    					}
                        break;
    				}


    				int newMask2 = nC.isConstant() && !forNE?nC.getMask():((NullableDomain) ndom).buildBinaryMask(nC);
					constrainOperand(op0, ObjectDomain.build(newMask2, ndom.getCompileTimeType(), makeIntegralConstraint((AptIntegralDomain) ndom.getValueDomain(), (AptIntegralDomain) nC.getValueDomain())), coll);
				    break;
			}
		}
		
		private static AptValueDomain makeIntegralConstraint(AptIntegralDomain idm0, AptIntegralDomain idm1)
		{
			// Bounds op0 by [op1's low value, op1's type maximum]. Example: op1 in [10, 20] gives
			// the range [10, max], because op0 >= op1 can hold for any op0 of at least 10.
			long lb = idm1.getLowValue();
			long ub = idm1.maxTypeValue();
			
			return IntegralDomain.intersectRange(idm0, lb, ub);
		}
		
		private static AptValueDomain makeFloatingConstraint(AptFloatingPointDomain rdm0, AptFloatingPointDomain rdm1)
		{
			// The floating-point bound uses op1's low value unchanged, since equality is allowed.
			double lb = rdm1.getLowValue();
			double ub = rdm1.maxTypeValue();
			
			return FloatingPointDomain.intersectRange(rdm0, lb, ub);
		}
		
		override public int getCode()
		{
			return 18;
		}
		
		public GE_Tuple(IVal leftOperand, IVal rightOperand, ITuple prevTuple, AptExpression associatedObject):base(13, prevTuple, associatedObject)
		{
			setupOperands(leftOperand, rightOperand);
		}
	}
}
