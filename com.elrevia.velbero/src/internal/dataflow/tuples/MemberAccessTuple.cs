/*
 * Gives a member-access expression the value domain of the accessed member, which is its right
 * operand. The left operand's value is refreshed, but its domain plays no part in the result.
 * constrain is empty, so a known result never narrows either operand.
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

	public class MemberAccessTuple : ExprTuple
	{
		
		public override System.String mnemo()
		{
			return "MBR";
		}
		
		public override void propagateValues()
		{
			updateOperandValue(0);
			AptValueDomain drv;
			// When operand 0 is a UserVariable of variable kind 4 or 5, operand 1 is updated
			// plainly. Otherwise a MemberVariable operand is updated with its own defaultDomain
			// passed as the second argument.
			if (operand(0) is UserVariable && (((IVar) operand(0)).getVariableKind() == 4 || ((IVar) operand(0)).getVariableKind() == 5))
				drv = updateOperandValue(1);
			else if (operand(1) is MemberVariable)
				drv = updateOperandValue(1, (AptValueDomain) ((MemberVariable) operand(1)).defaultDomain());
			else
				drv = updateOperandValue(1);
			// The result is exactly operand 1's domain, with nothing combined from operand 0.
			setResultValue(drv);
		}
		
		public override void  constrain(AptValueDomain value, ConstraintCollection coll)
		{
		}
		
		public override int getCode()
		{
			return 26;
		}
		
		/// <summary> Constructor for a new <code>MemberAccessTuple</code>.
		/// </summary>
		/// <param name="leftOperand">the left operand value.
		/// </param>
		/// <param name="rightOperand">the right operand value.
		/// </param>
		/// <param name="prevTuple">the tuple that immediately precedes this Tuple in the tuple-vector.
		/// </param>
		/// <param name="associatedObject">the APT Expression node</param>
		public MemberAccessTuple(com.elrevia.velbero.dataflow.flowgraph.IVal leftOperand, com.elrevia.velbero.dataflow.flowgraph.IVal rightOperand, com.elrevia.velbero.dataflow.flowgraph.ITuple prevTuple, AptExpression associatedObject) : base(prevTuple, associatedObject)
		{
			setupOperands(leftOperand, rightOperand);
		}
	}
}
