/*
 * Models an exclusive-or step in both directions. propagateValues refreshes both operand values,
 * combines them according to the kind of domain each holds, and stores the result. constrain takes
 * a known result and narrows each operand that is a variable by xoring the result with the other
 * operand's value. Because xor is commutative, both operands go through the same private helper.
 */
using com.ms.vjsharp;

namespace com.elrevia.velbero.@internal.dataflow.tuples
{
	public class BitXorTuple : ExprTuple
	{
		public override string mnemo()
		{
			return "BXOR";
		}

		public override void  propagateValues()
		{
			// Both operands are refreshed before the void check, so their values stay current even
			// when no result is computed.
			com.elrevia.velbero.dataflow.values.AptValueDomain op0v = updateOperandValue(0);
			com.elrevia.velbero.dataflow.values.AptValueDomain op1v = updateOperandValue(1);
			if (voidValues())
			{
				return ;
			}
			com.elrevia.velbero.dataflow.values.AptValueDomain value;
			// When both operands are variables and hasSymbolicValue holds for operand 0 with 1, or
			// for operand 1 with 0, the result is not computed from the domains. Instead it is a
			// fixed domain built from zero arguments, using operand 0's value type.
			if (this.operand(0) is com.elrevia.velbero.dataflow.flowgraph.IVar && this.operand(1) is com.elrevia.velbero.dataflow.flowgraph.IVar
				&& (hasSymbolicValue(this.operand(0), 1) || hasSymbolicValue(this.operand(1), 0)))
			{
				if (op0v is com.elrevia.velbero.dataflow.values.AptNullableDomain && op1v is com.elrevia.velbero.dataflow.values.AptNullableDomain)
				{
					// For nullable operands, the fixed integral domain is wrapped in an object
					// domain that reuses operand 0's mask and compile-time type, so only the inner
					// value changes.
					value = com.elrevia.velbero.@internal.dataflow.values.ObjectDomain.build(((com.elrevia.velbero.dataflow.values.AptNullableDomain) op0v).getMask(), ((com.elrevia.velbero.dataflow.values.AptNullableDomain) op0v).getCompileTimeType(), com.elrevia.velbero.@internal.dataflow.values.IntegralDomain.build(((com.elrevia.velbero.dataflow.values.AptNullableDomain) op0v).getValueDomain().getValueType(), 0, 0, 0, 0, 0));
				}
				else
				{
					value = com.elrevia.velbero.@internal.dataflow.values.IntegralDomain.build(op0v.getValueType(), 0, 0, 0, 0, 0);
				}
			}
			else if (op0v is com.elrevia.velbero.dataflow.values.AptIntegralDomain && op1v is com.elrevia.velbero.dataflow.values.AptIntegralDomain)
			{
				value = ((com.elrevia.velbero.dataflow.values.AptIntegralDomain) op0v).doBXOR((com.elrevia.velbero.dataflow.values.AptIntegralDomain) op1v);
			}
			else if (op0v is com.elrevia.velbero.dataflow.values.AptBooleanDomain && op1v is com.elrevia.velbero.dataflow.values.AptBooleanDomain)
			{
				value = ((com.elrevia.velbero.dataflow.values.AptBooleanDomain) op0v).doXOR((com.elrevia.velbero.dataflow.values.AptBooleanDomain) op1v);
			}
			else if (op0v is com.elrevia.velbero.dataflow.values.AptNullableDomain && op1v is com.elrevia.velbero.dataflow.values.AptNullableDomain)
			{
				com.elrevia.velbero.dataflow.values.AptValueDomain leftV = ((com.elrevia.velbero.dataflow.values.AptNullableDomain) op0v).getValueDomain();
				com.elrevia.velbero.dataflow.values.AptValueDomain rightV = ((com.elrevia.velbero.dataflow.values.AptNullableDomain) op1v).getValueDomain();
				// Nullable operands dispatch on their inner domains: integral contents use the
				// bitwise doBXOR, and anything else uses the logical doXOR.
				if (leftV is com.elrevia.velbero.dataflow.values.AptIntegralDomain && rightV is com.elrevia.velbero.dataflow.values.AptIntegralDomain)
				{
					value = ((com.elrevia.velbero.dataflow.values.AptNullableDomain) op0v).doBXOR((com.elrevia.velbero.dataflow.values.AptNullableDomain) op1v);
				}
				else
				{
					value = ((com.elrevia.velbero.dataflow.values.AptNullableDomain) op0v).doXOR((com.elrevia.velbero.dataflow.values.AptNullableDomain) op1v);
				}
			}
			else
			{
				// Mixed or unrecognised domain kinds yield no new information, so operand 0's
				// value passes through unchanged.
				value = op0v;
			}
			setResultValue(value);
		}

		[com.ms.vjsharp.cor.JavaFlags(0)]
		public override void constrain(com.elrevia.velbero.dataflow.values.AptValueDomain value, com.elrevia.velbero.@internal.dataflow.flowgraph.ConstraintCollection coll)
		{
			if (!goodResult())
			{
				return;
			}
			// Both values are read before either operand is constrained, so each helper call uses
			// these values as its partner.
			com.elrevia.velbero.dataflow.flowgraph.IVal op0 = this.operand(0);
			com.elrevia.velbero.dataflow.values.AptValueDomain op0v = this.operandValue(0);
			com.elrevia.velbero.dataflow.flowgraph.IVal op1 = this.operand(1);
			com.elrevia.velbero.dataflow.values.AptValueDomain op1v = this.operandValue(1);
			// Only variables can be narrowed. Each one is paired with the other operand's value.
			if (op0 is com.elrevia.velbero.dataflow.flowgraph.IVar)
			{
				constrain(value, (com.elrevia.velbero.dataflow.flowgraph.IVar) op0, op0v, op1v, coll);
			}
			if (op1 is com.elrevia.velbero.dataflow.flowgraph.IVar)
			{
				constrain(value, (com.elrevia.velbero.dataflow.flowgraph.IVar) op1, op1v, op0v, coll);
			}
		}

		private static void  constrain(com.elrevia.velbero.dataflow.values.AptValueDomain value, com.elrevia.velbero.dataflow.flowgraph.IVar op0, com.elrevia.velbero.dataflow.values.AptValueDomain op0v, com.elrevia.velbero.dataflow.values.AptValueDomain op1v, com.elrevia.velbero.@internal.dataflow.flowgraph.ConstraintCollection coll)
		{
			if (op0v == null || op1v == null || value == null)
			{
				return;
			}
			switch (op0.getValueType())
			{
				
			case 1:
			case 2:
			case 3:
			case 4:
			case 5:
			case 6:
			case 7:
			case 8:  {
					com.elrevia.velbero.dataflow.values.AptIntegralDomain v0 = (com.elrevia.velbero.dataflow.values.AptIntegralDomain) value;
					com.elrevia.velbero.dataflow.values.AptIntegralDomain val0 = (com.elrevia.velbero.dataflow.values.AptIntegralDomain) op0v;
					com.elrevia.velbero.dataflow.values.AptIntegralDomain val1 = (com.elrevia.velbero.dataflow.values.AptIntegralDomain) op1v;
					// An exact solution exists only when the partner and the result are single
					// values, since a ^ b = r gives a = b ^ r. For example, partner 5 (0101) and
					// result 3 (0011) give 6 (0110). If either side is a range, no constraint is
					// added.
					if (val1.getLowValue() == val1.getHighValue() && v0.getLowValue() == v0.getHighValue())
					{
						long val = val1.getLowValue() ^ v0.getLowValue();
						com.elrevia.velbero.dataflow.values.AptIntegralDomain newVal = com.elrevia.velbero.@internal.dataflow.values.IntegralDomain.build(op0.getValueType(), val, val, val ^ (-1L), val, 2);
						// Intersecting with the operand's current domain means the constraint can
						// only narrow what is already known.
						constrainOperand(op0, newVal.intersect(val0), coll);
					}
					break;
				}
				
			case 13:  {
					// Here the values are read as boolean constants, and both the result and the
					// partner must be constant. For example, result true with partner true forces
					// the operand to false.
					if (value.isConstant())
					{
						bool bitVal = ((com.elrevia.velbero.dataflow.values.AptBooleanConstant) value).getValue();
						if (op1v.isConstant())
						{
							bool faceVal = bitVal  ^ ((com.elrevia.velbero.dataflow.values.AptBooleanConstant) op1v).getValue();
							constrainOperand(op0, com.elrevia.velbero.@internal.dataflow.values.BooleanConstant.forValue(faceVal), coll);
						}
					}
					break;
				}
			}
		}

		public override int  getCode()
		{
			return 14;
		}

		public BitXorTuple(com.elrevia.velbero.dataflow.flowgraph.IVal leftOperand, com.elrevia.velbero.dataflow.flowgraph.IVal rightOperand, com.elrevia.velbero.dataflow.flowgraph.ITuple prevTuple, com.elrevia.velbero.apt.AptExpression associatedObject)
				: base(prevTuple, associatedObject)
		{
			// setupOperands registers the two operands that the other methods read back by index 0
			// and 1.
			setupOperands(leftOperand, rightOperand);
		}
	}
}
