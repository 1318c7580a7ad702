/*
 * Implements the strict greater-than comparison tuple. It follows GE_Tuple's pattern: refresh the
 * operands, stop early through voidValues, then let the operands' shared domain kind compute the
 * boolean result. constrain narrows each variable operand from a known boolean outcome, using
 * constrainForGt here and the LE, LT and GE helpers for the other cases. What makes it strict is
 * the lower bound: its helpers raise op1's low value slightly before bounding op0.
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
	
	public class GT_Tuple:ExprTuple
	{
		override public System.String mnemo()
		{
			return "GT";
		}
		override public void  propagateValues()
		{
			// Refreshing operands first lets voidValues turn an undefined or empty input into a
			// bad or empty result before any comparison runs.
			AptValueDomain op0v = updateOperandValue(0);
			AptValueDomain op1v = updateOperandValue(1);
			
			if (voidValues())
			{
				return ;
			}
			
			AptValueDomain v3;
			
			// Under the same symbolic-value test used by GE_Tuple, this tuple yields the constant
			// false instead of true. Operand 0 with value type 10 or 11 always skips that test and
			// goes to the domains.
			if (operand(0) is IVar && operand(1) is IVar && operand(0).getValueType() != 10 && operand(0).getValueType() != 11 && (hasSymbolicValue(operand(0), 1) || hasSymbolicValue(operand(1), 0)))
			{
				v3 = BooleanConstant.forFalse();
			}
			else if (op0v is AptIntegralDomain && op1v is AptIntegralDomain )
				v3 = ((AptIntegralDomain) op0v).doGT((AptIntegralDomain) op1v);
			else if (op0v is AptFloatingPointDomain && op1v is AptFloatingPointDomain )
				v3 = ((AptFloatingPointDomain) op0v).doGT((AptFloatingPointDomain) op1v);
			else if (op0v is AptNullableDomain && op1v is AptNullableDomain )
				v3 = ((AptNullableDomain) op0v).doGT((AptNullableDomain) op1v);
			else
				v3 = BooleanDomain.getDefault();

			setResultValue(v3);
		}
		
		/// <summary>Given a target value, constrain the operands to produce that value
		/// </summary>
		public override void  constrain(AptValueDomain value, ConstraintCollection coll)
		{
			// Narrowing needs both a usable result on this tuple and a boolean constant as the
			// wanted outcome.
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
				// True means op0 > op1; false means op0 <= op1, which goes to LE_Tuple with forNE
				// set to true.
				if (val)
					constrainForGt(false, (IVar) op0, op0Val, op1Val, coll);
				else
					LE_Tuple.constrainForLe(true, (IVar) op0, op0Val, op1Val, coll);
			}
			
			// Now the same case for the other operand.
			if (op1 is IVar)
			{
				// Seen from op1 with the values swapped, true gives op1 < op0 through LT_Tuple,
				// and false gives op1 >= op0 through GE_Tuple with forNE set to true.
				if (val)
					LT_Tuple.constrainForLt(false, (IVar) op1, op1Val, op0Val, coll);
				else
					GE_Tuple.constrainForGe(true, (IVar) op1, op1Val, op0Val, coll);
			}
		}
		
		// Given a result and an operand, constrain a following expression.
		
        public static void  constrainForGt(bool forNE, IVar op0, AptValueDomain op0v, AptValueDomain op1v, ConstraintCollection coll)
		{
			if (op0v == null || op1v == null)
				return ;
			
			// The dispatch matches GE_Tuple.constrainForGe: types 1 to 8 are integral, 10 and 11
			// floating-point, and 21 nullable; only the bound helpers differ.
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
			long lb = idm1.getLowValue();
			// The strict bound raises op1's low value by one, so op1 in [10, 20] gives [11, max].
			// long.MaxValue is left as it is, because adding one would wrap it to long.MinValue.
			if (lb != long.MaxValue)
				lb += 1;
			long ub = idm1.maxTypeValue();
			
			return IntegralDomain.intersectRange(idm0, lb, ub);
		}
		
		private static AptValueDomain makeFloatingConstraint(AptFloatingPointDomain rdm0, AptFloatingPointDomain rdm1)
		{
			double lb = rdm1.getLowValue();
			if (lb != double.MaxValue)
			{
				// Floating values have no fixed step, so the low value is raised by |lb| / 2e15, or by
				// the smallest double when that is zero; for example, 4.0 becomes 4.0 + 2e-15.
				// double.MaxValue is not adjusted.
				double adj = double.IsInfinity(lb) ? 0 : Math.Max(Math.Abs(lb) / 2e15, double.Epsilon);
				lb += adj;
			}
			double ub = rdm1.maxTypeValue();
			
			return FloatingPointDomain.intersectRange(rdm0, lb, ub);
		}
		
		override public int getCode()
		{
			return 11;
		}
		
		public GT_Tuple(IVal leftOperand, IVal rightOperand, ITuple prevTuple, AptExpression associatedObject):base(13, prevTuple, associatedObject)
		{
			setupOperands(leftOperand, rightOperand);
		}
	}
}
