namespace com.elrevia.velbero.@internal.dataflow.tuples
{
	
	using AptValueDomain = com.elrevia.velbero.dataflow.values.AptValueDomain;
	using UserVariable = com.elrevia.velbero.@internal.dataflow.flowgraph.UserVariable;
	using MemberVariable = com.elrevia.velbero.@internal.dataflow.flowgraph.MemberVariable;
	using ConstraintCollection = com.elrevia.velbero.@internal.dataflow.flowgraph.ConstraintCollection;
	using IVal = com.elrevia.velbero.dataflow.flowgraph.IVal;
	using ITuple = com.elrevia.velbero.dataflow.flowgraph.ITuple;
	using AptExpression = com.elrevia.velbero.apt.AptExpression;
	/// <summary> <tt>MbrAccessTuple</tt> implements Apt member access tuple.
	/// <tt>
	/// Member access tuple has a left operand which may itself be a member access
	/// tuple or a simple variable name.  The right operand is always a field name
	/// and never a value.
	/// <p>
	/// We need to handle two fairly complex cases dynamically.
	/// The first occurs when the left operand can be ascertained to be null, or we don't know.
	/// In both cases, we will attempt to provide the best set of domains we can.
	/// If it's known to be null, we can provide nothing.  If we don't know if it's null or not,
	/// we should just provide fields that are all bits unknown.  The second is similar in
	/// that if the left operand is an array, then it can have a well known length (dope vector
	/// present) or not (extern class).  We should attempt to do the right thing in these cases as well.
	/// </tt>
	/// </summary>
	public class MemberAccessTuple:ExprTuple
	{
		/// <summary> Return the mnemonic opcode for this tuple</summary>
		public override string mnemo()
		{
			// This is the mnemonic printed for this tuple.
			return "MBR";
		}
		
		/// <summary> Propagate value of operands through this tuple to produce its result value.
		/// The result value is avaliable via <tt>getResultValue()</tt>.
		/// </summary>
		public override void  propagateValues()
		{
			// set up domains of our operands
			updateOperandValue(0);
			// Operand 0 is refreshed only for its side effect. The result is always the refreshed
			// value of operand 1, the member.
			AptValueDomain resultval;
            // Variable kinds 4 and 5 refresh the member with no default domain.
            if (operand(0) is UserVariable && (((UserVariable) operand(0)).getVariableKind() == 4 || ((UserVariable) operand(0)).getVariableKind() == 5))
			{
				// don't need to worry about arrays dropping length etc here, since this is not a standard array access
				resultval = updateOperandValue(1);
			}
            else if (operand(1) is MemberVariable)
            {
                // Other member variables are refreshed with their own default domain as a
                // fallback.
                resultval = updateOperandValue(1, ((MemberVariable)operand(1)).defaultDomain());
            }
            else
                resultval = updateOperandValue(1);
			setResultValue(resultval);
		}
		
		
		/// <summary> Notify this tuple of a new value.  Constraints of this new value and all
		/// the current operand values will be returned in the <tt>ConstraintCollection</tt>.
		/// <p>
		/// Doing nothing here!
		/// 
		/// </summary>
		/// <param name="">coll ConstraintCollection into which to add constraints</param>
		/// <param name="">value new value to constrain</param>
		public override void  constrain(AptValueDomain value, ConstraintCollection coll)
		{
		}
		
		/// <summary> Return tupleCode for this tuple type</summary>
		public override int getCode()
		{
			// This is the tuple code for member access.
			return 26;
		}

        /// <summary>
        /// Create a new MbrAccessTuple tuple with the supplied left and right operands.
        /// <u> Should not call this constructor externally</u> -- use the appropriate factory.
        /// </summary>
        /// <param name="">leftOperand</param>
        /// <param name="">rightOperand</param>
        /// <param name="">associatedObject</param>
        public MemberAccessTuple(IVal leftOperand, IVal rightOperand, ITuple prevTuple, AptExpression associatedObject) 
            : base(prevTuple, associatedObject)
        {
            setupOperands(leftOperand, rightOperand);
        }
	}
}
