namespace com.elrevia.velbero.@internal.dataflow.tuples
{
	
	using AptIntegralDomain = com.elrevia.velbero.dataflow.values.AptIntegralDomain;
	using AptObjectDomain = com.elrevia.velbero.dataflow.values.AptObjectDomain;
	using AptValueDomain = com.elrevia.velbero.dataflow.values.AptValueDomain;
	using IntegralDomain = com.elrevia.velbero.@internal.dataflow.values.IntegralDomain;
	using ObjectDomain = com.elrevia.velbero.@internal.dataflow.values.ObjectDomain;
	using Var = com.elrevia.velbero.@internal.dataflow.flowgraph.Var;
	using ConstraintCollection = com.elrevia.velbero.@internal.dataflow.flowgraph.ConstraintCollection;
	using IVar = com.elrevia.velbero.dataflow.flowgraph.IVar;
	using IVal = com.elrevia.velbero.dataflow.flowgraph.IVal;
	using ITuple = com.elrevia.velbero.dataflow.flowgraph.ITuple;
	using AptExpression = com.elrevia.velbero.apt.AptExpression;
	/// <summary> <tt>LengthTuple</tt> implements Apt length operation on its array operand
	/// This lengh field is the first integer in the dope vector (at location 0).
	/// 
	/// </summary>
	/// <seealso cref="AptExpression.LENGTH">
	/// </seealso>
	public class LengthTuple:ExprTuple
	{
		/// <summary> Return the mnemonic opcode for this tuple</summary>
		public override string mnemo()
		{
			// This is the mnemonic printed for this tuple.
			return "LENGTH";
		}
		
		/// <summary> Propagate value of operands through this tuple to produce
		/// its result value.
		/// </summary>
		/// <seealso cref="ObjectDomain.arrayLengthDomain">
		/// </seealso>
		public override void  propagateValues()
		{
			// The array operand's domain is refreshed before the void check, so the check sees its
			// current value.
			AptValueDomain leftVal = updateOperandValue(0);
			if (voidValues())
			// bail if the operand not properly defined
				return ;
			AptValueDomain lengthOut;

            // Only value types 15 and 16 are asked for an array length domain; any other type
            // takes the fallback below.
            if (leftVal.getValueType() == 15 || leftVal.getValueType() == 16)
				lengthOut = ((AptObjectDomain) leftVal).arrayLengthDomain();
			else
				lengthOut = null;
			// The fallback also applies when the object domain itself has no known length, so the
			// result is never null.
			if (lengthOut == null)
				lengthOut = IntegralDomain.defaultDomainForArrayIndex();
			setResultValue(lengthOut);
		}
		
		/// <summary> Notify this tuple of a new value.  Constraints of ths new value and all
		/// the current operand values will be returned in the <tt>ConstraintCollection</tt>.
		/// <p>
		/// The array operand is constrained to the new length value.
		/// 
		/// </summary>
		/// <param name="">coll ConstraintCollection into which to add constraints</param>
		/// <param name="">value new value to constrain</param>
		public override void  constrain(AptValueDomain value, ConstraintCollection coll)
		{
			// Only a valid result is used to narrow the array.
			if (!goodResult())
				return ;
			IVal operand0 = operand(0);
			// The new length must be integral, and the operand must be a variable whose current
			// value is an object domain. Otherwise nothing is narrowed.
			if (operand0 is IVar && value is AptIntegralDomain)
			{
				AptValueDomain operand0Val = operandValue(0);
				if (operand0Val is ObjectDomain)
				{
					ObjectDomain operand0ObjectDomain = (ObjectDomain) operand0Val;
					// A new object domain is built that keeps the operand's mask and types but
					// carries the given length range. Narrowing the operand with it narrows only
					// the array's length.
					ObjectDomain lengthConstrainDomain = ObjectDomain.build(operand0ObjectDomain.getMask(), operand0ObjectDomain.getCompileTimeType(), operand0ObjectDomain.frontEndType(), (AptIntegralDomain) value);
					
					constrainOperand((IVar) operand0, lengthConstrainDomain, coll);
				}
			}
		}
		
		/// <summary> Return tupleCode for this tuple type</summary>
		public override int getCode()
		{
			// This is the tuple code for LENGTH.
			return 32;
		}
        /// <summary> Create a new LENGTH tuple with the supplied left operand.
        /// <u> Should not call this constructor externally</u> -- use the appropriate factory.
        /// </summary>
        /// <param name="">operandVal originating value for this index expression.
        /// </param>
        /// <param name="">associatedObject</param>
        public LengthTuple(IVal operandVal, ITuple prevTuple, AptExpression associatedObject) 
            : base(5, prevTuple, associatedObject)
        {
            setupOperand(operandVal);
        }
	}
}
