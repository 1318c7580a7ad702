/*
 * Models an unsigned right shift of two operands. propagateValues delegates to
 * doUnsignedShiftRight when both operands are integral domains or both are nullable domains;
 * otherwise it passes the left operand's domain through unchanged. constrain works backward from a
 * known result: when the left operand is a variable and the shift amount is a constant, constrain1
 * shifts the result's bounds and bit masks left to rebuild what the operand could have held. It
 * then intersects that with the operand's current domain and records it.
 */
using com.ms.vjsharp.lang;
using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow.flowgraph;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.@internal.dataflow.flowgraph;
using com.elrevia.velbero.@internal.dataflow.values;

namespace com.elrevia.velbero.@internal.dataflow.tuples
{
	public class UnsignedShiftRightTuple : ExprTuple
	{
		public override String mnemo()
		{
			return "USR";
		}

		public override void propagateValues()
		{
			AptValueDomain op0v = updateOperandValue(0);
			AptValueDomain op1v = updateOperandValue(1);
			if (voidValues())
				return ;
			AptValueDomain resultv;
			if (op0v is AptIntegralDomain && op1v is AptIntegralDomain)
			{
				resultv = ((AptIntegralDomain) op0v).doUnsignedShiftRight((AptIntegralDomain) op1v);
			}
			else if (op0v is AptNullableDomain && op1v is AptNullableDomain)
			{
				resultv = ((AptNullableDomain) op0v).doUnsignedShiftRight((AptNullableDomain) op1v);
			}
			else
			{
				// Mixed or non-numeric operand kinds are not modelled; the left value is carried
				// forward as is.
				resultv = op0v;
			}
			setResultValue(resultv);
		}

		public override void constrain(AptValueDomain value, ConstraintCollection coll)
		{
			if (!goodResult())
				return ;
			IVal op0 = operand(0);
			AptValueDomain op0v = operandValue(0);
			AptValueDomain op1v = operandValue(1);
			if (op0 is IVar)
			{
				constrain1(value, (IVar) op0, op0v, op1v, coll);
			}
		}
		
		/// <summary> Do the real work of constraining the 1st operand of a shift rights.</summary>
		private static void  constrain1(AptValueDomain value, IVar op0, AptValueDomain op0v, AptValueDomain op1v, ConstraintCollection coll)
		{
			if (value is AptIntegralDomain)
			{
				// Only a single known shift count lets the result be mapped back; a range of
				// counts gives no constraint.
				if (op1v.isConstant())
				{
					AptIntegralDomain constr = (AptIntegralDomain) value;
					AptIntegralDomain op = (AptIntegralDomain) op0v;
					long shiftAmount = ((AptIntegralDomain) op1v).getLowValue();
					
					// Example: a result range 3..5 with shift 2 maps to low 3<<2 = 12 and high
					// (5<<2)|3 = 23, because the two bits shifted out may have held any value; a
					// negative count skips constraining.
					if (shiftAmount >= 0)
					{
						// The count is taken modulo the operand's width, as in doUnsignedShiftRight.
						shiftAmount %= op.bitSize();
						// constrain opv to op type AND don't have zeroes on top bits
						AptValueDomain adjValue = IntegralDomain.build(constr.getValueType(), constr.getLowValue() << (int) shiftAmount, constr.getHighValue() << (int) shiftAmount | ((1L << (int) shiftAmount) - 1), constr.getZeroBitMask() << (int) shiftAmount, constr.getOnesBitMask() << (int) shiftAmount, 2);
						// Intersecting with the operand's current domain means the constraint can
						// only narrow what is already known.
						ExprTuple.constrainOperand(op0, ((AptIntegralDomain) adjValue).intersect(op), coll);
					}
				}
			}
		}

		public override int getCode()
		{
			return 8;
		}

		public UnsignedShiftRightTuple(IVal leftOperand, IVal rightOperand, ITuple prevTuple, AptExpression associatedObject):
			base(prevTuple, associatedObject)
		{
			setupOperands(leftOperand, rightOperand);
		}
	}
}
