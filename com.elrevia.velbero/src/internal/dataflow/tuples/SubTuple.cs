/*
 * Models a subtraction node of the flow graph, with the left operand in slot 0 and the right
 * operand in slot 1. propagateValues reads both operand domains from the current basic-block
 * state, picks a rule from the kinds of those domains, and passes the result to setResultValue.
 * constrain works backwards for branch constraints: given a domain the result is assumed to lie
 * in, it narrows only the left operand, and only when the right operand's value is constant.
 * constrain reads the operand values back through operandValue, so it depends on what
 * propagateValues last stored.
 */
namespace com.elrevia.velbero.@internal.dataflow.tuples
{
	public class SubTuple : com.elrevia.velbero.@internal.dataflow.tuples.ExprTuple
	{
		public override string mnemo()
		{
			return "SUB";
		}

		/// <summary>
		/// Both operand values are refreshed before the voidValues check, so operandValue returns
		/// current domains for constrain; when voidValues reports no usable values, the method
		/// returns without setting any result.
		/// </summary>
		public override void  propagateValues()
		{
			com.elrevia.velbero.dataflow.values.AptValueDomain op0 = updateOperandValue(0);
			com.elrevia.velbero.dataflow.values.AptValueDomain op1 = updateOperandValue(1);

			if (voidValues())
				return ; 

			// The first kind test that both operand domains pass decides which doSUB runs, so the
			// order of the branches below matters.
			com.elrevia.velbero.dataflow.values.AptValueDomain result;

			// When both operands are variables and one of them is the other or is listed among the
			// other's symbolic values (x - x, or x - y with y known to hold x), the difference is
			// known without looking at ranges. The result is then built directly from zero
			// arguments, wrapped in an object domain with op0's mask and compile-time type when
			// both sides are nullable.
			if (operand(0) is com.elrevia.velbero.dataflow.flowgraph.IVar && operand(1) is com.elrevia.velbero.dataflow.flowgraph.IVar
				&& (hasSymbolicValue(operand(0), 1) || hasSymbolicValue(operand(1), 0)))
			{
				if (op0 is com.elrevia.velbero.dataflow.values.AptNullableDomain && op1 is com.elrevia.velbero.dataflow.values.AptNullableDomain)
					result = com.elrevia.velbero.@internal.dataflow.values.ObjectDomain.build(((com.elrevia.velbero.dataflow.values.AptNullableDomain) op0).getMask(), ((com.elrevia.velbero.dataflow.values.AptNullableDomain) op0).getCompileTimeType(), com.elrevia.velbero.@internal.dataflow.values.IntegralDomain.build(((com.elrevia.velbero.dataflow.values.AptNullableDomain) op0).getValueDomain().getValueType(), 0L, 0L, 0L, 0L, 0));
				else
					result = com.elrevia.velbero.@internal.dataflow.values.IntegralDomain.build(op0.getValueType(), 0L, 0L, 0L, 0L, 0);
			}
			else if (op0 is com.elrevia.velbero.dataflow.values.AptIntegralDomain && op1 is com.elrevia.velbero.dataflow.values.AptIntegralDomain)
				result = ((com.elrevia.velbero.dataflow.values.AptIntegralDomain)op0).doSUB((com.elrevia.velbero.dataflow.values.AptIntegralDomain) op1);
			else if (op0 is com.elrevia.velbero.dataflow.values.AptFloatingPointDomain && op1 is com.elrevia.velbero.dataflow.values.AptFloatingPointDomain)
				result = ((com.elrevia.velbero.dataflow.values.AptFloatingPointDomain)op0).doSUB((com.elrevia.velbero.dataflow.values.AptFloatingPointDomain) op1);
			else if (op0 is com.elrevia.velbero.dataflow.values.AptPointerDomain && op1 is com.elrevia.velbero.dataflow.values.AptPointerDomain)
				result = ((com.elrevia.velbero.dataflow.values.AptPointerDomain)op0).doSUB((com.elrevia.velbero.dataflow.values.AptPointerDomain) op1);
			else if (op0 is com.elrevia.velbero.dataflow.values.AptArrayDomain && op1 is com.elrevia.velbero.dataflow.values.AptArrayDomain)
				result = ((com.elrevia.velbero.dataflow.values.AptArrayDomain)op0).doSUB((com.elrevia.velbero.dataflow.values.AptArrayDomain) op1);
			else if (op0 is com.elrevia.velbero.dataflow.values.AptNullableDomain && op1 is com.elrevia.velbero.dataflow.values.AptNullableDomain)
				result = ((com.elrevia.velbero.dataflow.values.AptNullableDomain)op0).doSUB((com.elrevia.velbero.dataflow.values.AptNullableDomain) op1);
			else if (op0 is com.elrevia.velbero.dataflow.values.AptObjectDomain && op1 is com.elrevia.velbero.dataflow.values.AptIntegralDomain) {
				// An object minus an integral offset keeps object form: if the object's front-end
				// type is a pointer, a fresh object domain is built with the same mask and that
				// pointer type in both type slots; otherwise op0 passes through unchanged, as it
				// does for any operand pair not matched above.
				com.elrevia.velbero.dataflow.values.AptObjectDomain @object = (com.elrevia.velbero.dataflow.values.AptObjectDomain) op0;
				com.elrevia.velbero.apt.AptType base_ = @object.frontEndType();
                
				if (base_ != null && base_.isPointer())
					result = com.elrevia.velbero.@internal.dataflow.values.ObjectDomain.build(@object.getMask(), base_, base_);
				else
					result = op0;
			}
			else
				result = op0;
			// Reached on every path except the early voidValues return.
			setResultValue(result);
		}


		/// <exclude/>
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public override void  constrain(com.elrevia.velbero.dataflow.values.AptValueDomain value, com.elrevia.velbero.@internal.dataflow.flowgraph.ConstraintCollection coll)
		{
			// Nothing is derived unless the tuple holds a usable result; only a variable left
			// operand can receive a constraint, and the right operand is never narrowed.
			if (!goodResult())
				return ; 

			com.elrevia.velbero.dataflow.flowgraph.IVal op0 = operand(0);
			com.elrevia.velbero.dataflow.values.AptValueDomain op0v = operandValue(0);
			com.elrevia.velbero.dataflow.values.AptValueDomain op1v = operandValue(1);

			if (op0 is com.elrevia.velbero.dataflow.flowgraph.IVar)
				constrain1(value, (com.elrevia.velbero.dataflow.flowgraph.IVar) op0, op0v, op1v, coll);
		}


		/// <summary>
		/// Uses x - c = r, so x = r + c: the assumed result domain plus the constant right operand
		/// gives the left operand's candidate range, which is intersected with its current domain
		/// before being recorded. For example, if the result must lie in [3, 5] and the right
		/// operand is the constant 2, the candidate is [5, 7]; with a current left domain of [0,
		/// 6], the recorded constraint is [5, 6].
		/// </summary>
		private static void  constrain1(com.elrevia.velbero.dataflow.values.AptValueDomain value, com.elrevia.velbero.dataflow.flowgraph.IVar op0, com.elrevia.velbero.dataflow.values.AptValueDomain op0v, com.elrevia.velbero.dataflow.values.AptValueDomain op1v, com.elrevia.velbero.@internal.dataflow.flowgraph.ConstraintCollection coll)
		{
			// The casts of op0v and op1v assume both operands have the same domain kind as value;
			// a non-constant right operand leaves the collection unchanged for all three kinds.
			if (value is com.elrevia.velbero.dataflow.values.AptIntegralDomain) {
				if (op1v.isConstant()) {
					com.elrevia.velbero.dataflow.values.AptIntegralDomain result = (com.elrevia.velbero.dataflow.values.AptIntegralDomain) value;
					com.elrevia.velbero.dataflow.values.AptIntegralDomain op0int = (com.elrevia.velbero.dataflow.values.AptIntegralDomain) op0v;
					com.elrevia.velbero.dataflow.values.AptIntegralDomain op1int = (com.elrevia.velbero.dataflow.values.AptIntegralDomain) op1v;
					com.elrevia.velbero.dataflow.values.AptIntegralDomain r1 = result.doADD(op1int);
                
					constrainOperand(op0, r1.intersect(op0int), coll);
				}
			}
			else if (value is com.elrevia.velbero.dataflow.values.AptFloatingPointDomain) {
				if (op1v.isConstant()) {
					com.elrevia.velbero.dataflow.values.AptFloatingPointDomain result = (com.elrevia.velbero.dataflow.values.AptFloatingPointDomain) value;
					com.elrevia.velbero.dataflow.values.AptFloatingPointDomain op0fp = (com.elrevia.velbero.dataflow.values.AptFloatingPointDomain) op0v;
					com.elrevia.velbero.dataflow.values.AptFloatingPointDomain op1fp = (com.elrevia.velbero.dataflow.values.AptFloatingPointDomain) op1v;
					com.elrevia.velbero.dataflow.values.AptFloatingPointDomain r1 = result.doADD(op1fp);
                
					constrainOperand(op0, r1.intersect(op0fp), coll);
				}
			}
			else if (value is com.elrevia.velbero.dataflow.values.AptNullableDomain && op1v.isConstant()) {
				com.elrevia.velbero.dataflow.values.AptNullableDomain result = (com.elrevia.velbero.dataflow.values.AptNullableDomain) value;
				com.elrevia.velbero.dataflow.values.AptNullableDomain op0n = (com.elrevia.velbero.dataflow.values.AptNullableDomain) op0v;
				com.elrevia.velbero.dataflow.values.AptNullableDomain op1n = (com.elrevia.velbero.dataflow.values.AptNullableDomain) op1v;
				com.elrevia.velbero.dataflow.values.AptValueDomain r1 = result.doADD(op1n);
                
				constrainOperand(op0, r1.intersect(op0n), coll);
			}
		}
        

		/// <summary>
		/// Fixed kind code for this tuple, shown in the printBrief dump.
		/// </summary>
		public override int getCode()
		{
			return 5;
		}


		/// <summary>
		/// Links the tuple after prevTuple through the base constructor, then stores left in slot 0
		/// and right in slot 1, the order propagateValues and constrain read them.
		/// </summary>
		public SubTuple(com.elrevia.velbero.dataflow.flowgraph.IVal leftOperand, com.elrevia.velbero.dataflow.flowgraph.IVal rightOperand, com.elrevia.velbero.dataflow.flowgraph.ITuple prevTuple, com.elrevia.velbero.apt.AptExpression associatedObject) : base(prevTuple, associatedObject)
		{
			setupOperands(leftOperand, rightOperand);
		}
	}
}
