/*
 * Evaluates a not-equal comparison over operand ranges and, once its outcome is known, narrows
 * both operands. It does this by reusing the equality tuple's constraint routine with the outcome
 * inverted. propagateValues picks a comparison by the domain kinds of the two operands, covering
 * integral, floating-point, boolean, pointer, nullable and object domains.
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

	public class NE_Tuple : ExprTuple
	{
		
		public override System.String mnemo()
		{
			return "NE";
		}
		
		public override void propagateValues()
		{
			AptValueDomain op0v = updateOperandValue(0);
			AptValueDomain op1v = updateOperandValue(1);
			if (voidValues())
				return ;
			// Branches are tried in order. A nullable domain compared with an object domain calls
			// the nullable side's doNE in either operand order, so the nullable domain is the
			// receiver whichever side it is on.
			AptValueDomain rv;
			// As in the less-than tuple, two variable operands with op0's value type not 10 or 11,
			// and a symbolic value on either side, give a constant false result.
			if (operand(0) is com.elrevia.velbero.dataflow.flowgraph.IVar && operand(0).getValueType() != 10 && operand(0).getValueType() != 11 && operand(1) is com.elrevia.velbero.dataflow.flowgraph.IVar && (hasSymbolicValue(operand(0), 1) || hasSymbolicValue(operand(1), 0)))
				rv = com.elrevia.velbero.@internal.dataflow.values.BooleanConstant.forFalse();
			else if (op0v is AptIntegralDomain && op1v is AptIntegralDomain)
				rv = ((AptIntegralDomain) op0v).doNE((AptIntegralDomain) op1v);
			else if (op0v is AptFloatingPointDomain && op1v is AptFloatingPointDomain)
				rv = ((AptFloatingPointDomain) op0v).doNE((AptFloatingPointDomain) op1v);
			else if (op0v is AptBooleanDomain && op1v is AptBooleanDomain)
				rv = ((AptBooleanDomain) op0v).doNE((AptBooleanDomain) op1v);
			else if (op0v is AptPointerDomain && op1v is AptPointerDomain)
				rv = ((AptPointerDomain) op0v).doNE((AptPointerDomain) op1v);
			else if (op0v is AptNullableDomain && op1v is AptObjectDomain)
				rv = ((AptNullableDomain) op0v).doNE((AptObjectDomain) op1v);
			else if (op1v is AptNullableDomain && op0v is AptObjectDomain)
				rv = ((AptNullableDomain) op1v).doNE((AptObjectDomain) op0v);
			else if (op0v is AptObjectDomain && op1v is AptObjectDomain)
				rv = ((AptObjectDomain) op0v).doNE((AptObjectDomain) op1v);
			else
				rv = com.elrevia.velbero.@internal.dataflow.values.BooleanDomain.getDefault();
			setResultValue(rv);
		}
		
		public override void  constrain(AptValueDomain value, ConstraintCollection coll)
		{
			const bool COND = true;
			
			if (!goodResult())
				return ;
			if (!(value is AptBooleanConstant))
				return ;
			// XOR with COND inverts the outcome: a true NE result gives cond false, and a false NE
			// result gives cond true. This inverted value is what constrainForEq receives.
			bool cond = ((AptBooleanConstant) value).getValue() ^ COND;
			IVal op0 = operand(0), op1 = operand(1);
			AptValueDomain op0v = operandValue(0), op1v = operandValue(1);
			// Both variable operands are narrowed; for the second, its domain and its partner's
			// are swapped into the op0 positions.
			if (op0 is IVar)
				EQ_Tuple.constrainForEq(cond, COND, (IVar) op0, op0v, op1v, coll);
			if (op1 is IVar)
				EQ_Tuple.constrainForEq(cond, COND, (IVar) op1, op1v, op0v, coll);
		}
		
		public override int getCode()
		{
			return 20;
		}
		
		/// <summary> Constructor for a new <code>NE_Tuple</code>.
		/// </summary>
		/// <param name="leftOperand">the left operand value.
		/// </param>
		/// <param name="rightOperand">the right operand value.
		/// </param>
		/// <param name="prevTuple">the tuple that immediately precedes this Tuple in the tuple-vector.
		/// </param>
		/// <param name="associatedObject">the APT Expression node</param>
		public NE_Tuple(com.elrevia.velbero.dataflow.flowgraph.IVal leftOperand, com.elrevia.velbero.dataflow.flowgraph.IVal rightOperand, com.elrevia.velbero.dataflow.flowgraph.ITuple prevTuple, AptExpression associatedObject) : base(13, prevTuple, associatedObject)
		{
			setupOperands(leftOperand, rightOperand);
		}
	}
}
