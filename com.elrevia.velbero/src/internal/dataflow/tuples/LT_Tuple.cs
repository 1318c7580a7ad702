/*
 * Evaluates a less-than comparison over operand ranges and, once the comparison's outcome is
 * known, narrows both operands. propagateValues picks the comparison routine by the kind of domain
 * both operands share. constrain turns a true outcome into op0 < op1 and op1 > op0, and a false
 * one into op0 >= op1 and op1 <= op0. It delegates the greater-than and the two or-equal cases to
 * static helpers on the GE, GT and LE tuples.
 */
using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow.flowgraph;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.@internal.dataflow.flowgraph;
using com.elrevia.velbero.@internal.dataflow.values;

namespace com.elrevia.velbero.@internal.dataflow.tuples
{
	using System;
	using com.elrevia.velbero.apt;
	using com.elrevia.velbero.dataflow.flowgraph;
	using com.elrevia.velbero.dataflow.values;
	using com.elrevia.velbero.@internal.dataflow.flowgraph;
	using com.elrevia.velbero.@internal.dataflow.values;

	public class LT_Tuple : ExprTuple
	{
		public override System.String mnemo()
		{
			return "LT";
		}
		
		public override void propagateValues()
		{
			AptValueDomain op0v = updateOperandValue(0);
			AptValueDomain op1v = updateOperandValue(1);
			if (voidValues())
				return ;
			// Branches are tried in order. Mismatched or unhandled domain kinds fall to the
			// default boolean domain rather than to a constant.
			AptValueDomain rv;
			// Two variable operands where op0's value type is not 10 or 11, and either one has a
			// symbolic value relative to the other, give a constant false result without
			// consulting the ranges.
			if (operand(0) is com.elrevia.velbero.dataflow.flowgraph.IVar && operand(0).getValueType() != 10 && operand(0).getValueType() != 11 && operand(1) is com.elrevia.velbero.dataflow.flowgraph.IVar && (hasSymbolicValue(operand(0), 1) || hasSymbolicValue(operand(1), 0)))
				rv = com.elrevia.velbero.@internal.dataflow.values.BooleanConstant.forFalse();
			else if (op0v is AptIntegralDomain && op1v is AptIntegralDomain)
				rv = ((AptIntegralDomain) op0v).doLT((AptIntegralDomain) op1v);
			else if (op0v is AptFloatingPointDomain && op1v is AptFloatingPointDomain)
				rv = ((AptFloatingPointDomain) op0v).doLT((AptFloatingPointDomain) op1v);
			else if (op0v is AptNullableDomain && op1v is AptNullableDomain)
				rv = ((AptNullableDomain) op0v).doLT((AptNullableDomain) op1v);
			else
				rv = com.elrevia.velbero.@internal.dataflow.values.BooleanDomain.getDefault();
			setResultValue(rv);
		}
		
		public override void  constrain(AptValueDomain value, ConstraintCollection coll)
		{
			if (!goodResult())
				return ;
			// Only a known outcome can narrow operands; an unresolved boolean domain leaves them
			// untouched.
			if (!(value is AptBooleanConstant))
				return ;
			bool cond = ((AptBooleanConstant) value).getValue();
			IVal op0 = operand(0), op1 = operand(1);
			AptValueDomain op0v = operandValue(0), op1v = operandValue(1);
			// Each variable operand is narrowed on its own, so comparing a variable with a
			// constant still constrains the variable side.
			if (op0 is IVar)
			{
				if (cond)
					constrainForLt(false, (IVar) op0, op0v, op1v, coll);
				else
					GE_Tuple.constrainForGe(true, (IVar) op0, op0v, op1v, coll);
			}
			if (op1 is IVar)
			{
				if (cond)
					GT_Tuple.constrainForGt(false, (IVar) op1, op1v, op0v, coll);
				else
					LE_Tuple.constrainForLe(true, (IVar) op1, op1v, op0v, coll);
			}
		}
		
		/// <summary> Constrain case where op0 is a IVar (relative to AptValueDomain)
		/// and op1 is any AptValueDomain.
		/// </summary>
		public static void  constrainForLt(bool forNE, com.elrevia.velbero.dataflow.flowgraph.IVar op0, AptValueDomain op0v, AptValueDomain op1v, ConstraintCollection coll)
		{
			// Null domains give no constraint. Value types 1 to 8 are narrowed as integral ranges,
			// 10 and 11 as floating-point ranges, and 21 as a nullable wrapping either. Any other
			// value type, or a domain that does not match its case, adds nothing.
			if (op0v == null || op1v == null)
				return ;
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
					if (op0v is AptIntegralDomain && op1v is AptIntegralDomain)
						constrainOperand(op0, makeIntegralConstraint((AptIntegralDomain) op0v, (AptIntegralDomain) op1v), coll);
					break;
				
				
				case 10: 
				case 11: 
					if (op0v is AptFloatingPointDomain && op1v is AptFloatingPointDomain)
						constrainOperand(op0, makeFloatingConstraint((AptFloatingPointDomain) op0v, (AptFloatingPointDomain) op1v), coll);
					break;
				
				
				case 21: 
					if (op0v is AptNullableDomain && op1v is AptNullableDomain)
					{
						AptNullableDomain druv = (AptNullableDomain) op0v, druop1v = (AptNullableDomain) op1v;
						AptValueDomain valueOp0v = druv.getValueDomain(), valueOp1v = druop1v.getValueDomain();
						if (valueOp0v is AptIntegralDomain && valueOp1v is AptIntegralDomain)
						{
							int mask;
							// The mask comes from op1 when op1 is a constant and forNE is false.
							// Otherwise the two nullable domains combine theirs through
							// buildBinaryMask.
							if (druop1v.isConstant() && !forNE)
								mask = druop1v.getMask();
							else
								mask = ((com.elrevia.velbero.@internal.dataflow.values.NullableDomain) druv).buildBinaryMask(druop1v);
							// The wrapped range is narrowed like a plain integral one, then
							// rewrapped with the chosen mask and op0's compile-time type.
							constrainOperand(op0, com.elrevia.velbero.@internal.dataflow.values.ObjectDomain.build(mask, druv.getCompileTimeType(), makeIntegralConstraint((AptIntegralDomain) valueOp0v, (AptIntegralDomain) valueOp1v)), coll);
						}
						else if (valueOp0v is AptFloatingPointDomain && valueOp1v is AptFloatingPointDomain)
						{
							int mask;
							if (druop1v.isConstant() && !forNE)
								mask = druop1v.getMask();
							else
								mask = ((com.elrevia.velbero.@internal.dataflow.values.NullableDomain) druv).buildBinaryMask(druop1v);
							constrainOperand(op0, com.elrevia.velbero.@internal.dataflow.values.ObjectDomain.build(mask, druv.getCompileTimeType(), makeFloatingConstraint((AptFloatingPointDomain) valueOp0v, (AptFloatingPointDomain) valueOp1v)), coll);
						}
					}
					break;
				}
		}
		
		
		private static AptValueDomain makeIntegralConstraint(AptIntegralDomain idm0, AptIntegralDomain idm1)
		{
			// op0 < op1 means op0 is at most op1's high value minus one, with no lower bound
			// beyond the type's minimum. For example, op0 in [0,100] and op1 in [5,20] give
			// [min,19], which intersected with [0,100] is [0,19].
			long op1low = idm1.minTypeValue();
			long op1high = idm1.getHighValue();
			// Skipping the decrement at Int64.MinValue keeps the subtraction from wrapping round
			// to Int64.MaxValue.
			if (op1high != System.Int64.MinValue)
				op1high--;
			return com.elrevia.velbero.@internal.dataflow.values.IntegralDomain.intersectRange(idm0, op1low, op1high);
		}
		
		private static AptValueDomain makeFloatingConstraint(AptFloatingPointDomain rdm0, AptFloatingPointDomain rdm1)
		{
			double op1low = rdm1.minTypeValue();
			double op1high = rdm1.getHighValue();
			// Instead of the integral minus one, the upper bound is lowered by |op1high| divided by
			// 2E+15, or by the smallest double when that is zero. For example, 10.0 becomes
			// 10.0 - 5E-15. A bound of -Double.MAX_VALUE or an infinite one is left as it stands.
			if (op1high != - java.lang.Double.MAX_VALUE && !double.IsInfinity(op1high))
			{
				double epsilon = 2E+15;
				double small = Math.Max(Math.Abs(op1high) / epsilon, double.Epsilon);
				op1high -= small;
			}
			return com.elrevia.velbero.@internal.dataflow.values.FloatingPointDomain.intersectRange(rdm0, op1low, op1high);
		}
		
		public override int getCode()
		{
			return 10;
		}
		
		/// <summary> Constructor for a new <code>LT_Tuple</code>.
		/// </summary>
		/// <param name="leftOperand">the left operand value.
		/// </param>
		/// <param name="rightOperand">the right operand value.
		/// </param>
		/// <param name="prevTuple">the tuple that immediately precedes this Tuple in the tuple-vector.
		/// </param>
		/// <param name="associatedObject">the APT Expression node</param>
		public LT_Tuple(com.elrevia.velbero.dataflow.flowgraph.IVal leftOperand, com.elrevia.velbero.dataflow.flowgraph.IVal rightOperand, com.elrevia.velbero.dataflow.flowgraph.ITuple prevTuple, AptExpression associatedObject) : base(13, prevTuple, associatedObject)
		{
			setupOperands(leftOperand, rightOperand);
		}
	}
}
