namespace com.elrevia.velbero.@internal.dataflow.tuples
{
	
	using AptBadDomain = com.elrevia.velbero.dataflow.values.AptBadDomain;
	using AptBooleanConstant = com.elrevia.velbero.dataflow.values.AptBooleanConstant;
	using AptBooleanDomain = com.elrevia.velbero.dataflow.values.AptBooleanDomain;
	using AptFloatingPointDomain = com.elrevia.velbero.dataflow.values.AptFloatingPointDomain;
	using AptIntegralDomain = com.elrevia.velbero.dataflow.values.AptIntegralDomain;
	using AptObjectDomain = com.elrevia.velbero.dataflow.values.AptObjectDomain;
	using AptValueDomain = com.elrevia.velbero.dataflow.values.AptValueDomain;
	using BooleanConstant = com.elrevia.velbero.@internal.dataflow.values.BooleanConstant;
	using BooleanDomain = com.elrevia.velbero.@internal.dataflow.values.BooleanDomain;
	using FloatingPointDomain = com.elrevia.velbero.@internal.dataflow.values.FloatingPointDomain;
	using IntegralDomain = com.elrevia.velbero.@internal.dataflow.values.IntegralDomain;
	using ObjectDomain = com.elrevia.velbero.@internal.dataflow.values.ObjectDomain;
	using ConstraintCollection = com.elrevia.velbero.@internal.dataflow.flowgraph.ConstraintCollection;
	using IVal = com.elrevia.velbero.dataflow.flowgraph.IVal;
	using IVar = com.elrevia.velbero.dataflow.flowgraph.IVar;
	using ITuple = com.elrevia.velbero.dataflow.flowgraph.ITuple;
	using AptExpression = com.elrevia.velbero.apt.AptExpression;
	/// <summary> <tt>LE_Tuple</tt> implements Apt pointwise &lt;= of its two operands which are
	/// integral or floating point.
	/// 
	/// </summary>
	/// <seealso cref="AptExpression.LE">
	/// </seealso>
	public class LE_Tuple:ExprTuple
	{
		/// <summary> Return the mnemonic opcode for this tuple</summary>
		public override string mnemo()
		{
			// The mnemonic is the short opcode name used when tuples are printed or listed; it has
			// no effect on evaluation.
			return "LE";
		}
		
		/// <summary> Propagate value of operands through this LE_ tuple to produce
		/// its result value.  If defined, <tt>x &lt;= y </tt> has the following values:
		/// <p>
		/// For <tt>IntegralDomain</tt>:<br>
		/// &nbsp true if <tt>y.high &gt;= x.low</tt> u<br>
		/// &nbsp false if <tt>x.high &gt; y.low</tt> u<br>
		/// &nbsp logical AND of high bits was non-zero</tt><br>
		/// &nbsp logical OR of low bits was zero</tt><br>
		/// <p>
		/// For <tt>FloatingPointDomain</tt>:<br>
		/// &nbsp true if <tt>y.high &gt;= x.low</tt> u<br>
		/// &nbsp false if <tt>x.high  &gt; y.low</tt> u<br>
		/// <p>
		/// For <tt>CombinedDomain</tt>:<br>
		/// &nbsp true if <tt>y.high &gt;= x.low</tt> and <br>
		/// &nbsp &nbsp logical AND of high bits was non-zero</tt><br>
		/// &nbsp &nbsp logical OR of low bits was zero</tt><br>
		/// &nbsp false if <tt>x.high  &gt; y.low</tt> and <br>
		/// &nbsp &nbsp logical AND of high bits was non-zero</tt><br>
		/// &nbsp &nbsp logical OR of low bits was zero</tt><br>
		/// u Can put true or false iff domains are disjoint sets.
		/// <p>
		/// If domain is invalid or undefined, {@link Apt#BooleanDomain}
		/// </summary>
		/// <seealso cref="AptIntegralDomain.doLE">
		/// </seealso>
		/// <seealso cref="AptFloatingPointDomain.doLE">
		/// </seealso>
		public override void  propagateValues()
		{
			// Both operand domains are refreshed before the void check, so the check sees their
			// current values and a later call does not work on stale ones.
			AptValueDomain leftVal = updateOperandValue(0);
			AptValueDomain rightVal = updateOperandValue(1);
			
			// If either operand has no usable value yet, the tuple returns and leaves its earlier
			// result in place rather than storing a partial one.
			if (voidValues())
			// bail if the operands are not properly defined
				return ;
			AptValueDomain leOut;
			
			// When both operands are variables and one is already recorded as symbolically related
			// to the other, the comparison is decided from that relation alone, whatever their
			// numeric ranges are. Value types 10 and 11, the ones the floating-point branches
			// handle, are left out of this shortcut.
			if ((operand(0) is IVar) && operand(0).getValueType() != 10 && operand(0).getValueType() != 11 && (operand(1) is IVar)
				&& (hasSymbolicValue(operand(0), 1) || hasSymbolicValue(operand(1), 0)))
			{
				// The symbolic relation found for this pair makes x <= y hold, so the result is
				// the constant true.
				leOut = BooleanConstant.forTrue();
			}
			else if (leftVal is AptIntegralDomain && rightVal is AptIntegralDomain)
			{
				// Integral operands get the range and bit-mask comparison supplied by the domain,
				// which may give a constant or an unknown boolean.
				leOut = ((AptIntegralDomain) leftVal).doLE((AptIntegralDomain) rightVal);
			}
			else if (leftVal is AptFloatingPointDomain && rightVal is AptFloatingPointDomain)
			{
				leOut = ((AptFloatingPointDomain) leftVal).doLE((AptFloatingPointDomain) rightVal);
			}
			else
				leOut = BooleanDomain.getDefault();
			setResultValue(leOut);
		}
		
		/// <summary> Notify this tuple of a new value.  Constraints of ths new value and all
		/// the current operand values will be returned in the <tt>ConstraintCollection</tt>.
		/// <p>
		/// If new value is false, both operands must be max and min.
		/// 
		/// </summary>
		/// <param name="">coll ConstraintCollection into which to add constraints</param>
		/// <param name="">value new value to constrain</param>
		public override void  constrain(AptValueDomain value, ConstraintCollection coll)
		{
			// Nothing is narrowed unless this tuple holds a valid result.
			if (!goodResult())
				return ;
			// Only a definite true or false result can narrow the operands; an unknown boolean
			// says nothing about them.
			if (!(value is AptBooleanConstant))
				return ;
			bool result = ((AptBooleanConstant) value).getValue();
			IVal leftOperand = operand(0);
			AptValueDomain leftVal = operandValue(0);
			IVal rightOperand = operand(1);
			AptValueDomain rightVal = operandValue(1);

            // Only variables can be narrowed; a constant operand just supplies the bound for the
            // other side.
            if (leftOperand is IVar)
			{
				// If x <= y is false, then x > y holds, so the left side is narrowed with the
				// greater-than rule.
				if (result)
					constrainForLe((IVar) leftOperand, leftVal, rightVal, coll);
				else
					GT_Tuple.constrainForGt((IVar) leftOperand, leftVal, rightVal, coll);
			}

            // The right side is narrowed by the mirrored relation: x <= y means y >= x, and x > y
            // means y < x. The operands are passed in swapped order for this.
            if (rightOperand is IVar)
				if (result)
					GE_Tuple.constrainForGe((IVar) rightOperand, rightVal, leftVal, coll);
				else
					LT_Tuple.constrainForLt((IVar) rightOperand, rightVal, leftVal, coll);
		}
		
		/// <summary>
		/// Narrows op0 for op0 &lt;= op1. op0 is intersected with the range running from the
		/// smallest value of op1's type up to op1's current high value. For example, if op1 is in
		/// [3, 9], op0 is capped at 9. Only the upper bound carries information; the lower bound is
		/// the type minimum. Nothing is done when either domain is null.
		/// </summary>
		public static void  constrainForLe(com.elrevia.velbero.dataflow.flowgraph.IVar op0, AptValueDomain op0v, AptValueDomain op1v, ConstraintCollection coll)
		{
			if (op0v == null || op1v == null)
				return ;
			// Value types 1 to 8 are narrowed as integral domains, and 10 and 11 as floating-point
			// domains. Every other type is left unchanged.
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
					
					// If the runtime domains do not match the kind the value type calls for, op0
					// is left alone.
					if (op0v is AptIntegralDomain && op1v is AptIntegralDomain)
					{
						AptIntegralDomain val0 = (AptIntegralDomain) op0v;
						AptIntegralDomain val1 = (AptIntegralDomain) op1v;
						long val1min = val1.minTypeValue();
						long val1high = val1.getHighValue();
						constrainOperand(op0, IntegralDomain.intersectRange(val0, (long) val1min, (long) val1high), coll);
					}
					return ;

                case 10:
                case 11:

                    if (op0v is AptFloatingPointDomain && op1v is AptFloatingPointDomain)
					{
						AptFloatingPointDomain val0 = (AptFloatingPointDomain) op0v;
						AptFloatingPointDomain val1 = (AptFloatingPointDomain) op1v;
						double val1min = val1.minTypeValue();
						double val1high = val1.getHighValue();
						constrainOperand(op0, FloatingPointDomain.intersectRange(val0, (double) val1min, (double) val1high), coll);
					}
					return ;
				
				default: 
					return ;
				
			}
		}

		/// <summary> Return tupleCode for this tuple type</summary>
		public override int getCode()
		{
			// This is the tuple code for LE, distinct from the codes the other tuples return.
			return 17;
		}
        /// <summary>
        /// Create a new LE_ tuple with the supplied left and right operands.
        /// <u> Should not call this constructor externally</u> -- use the appropriate factory.
        /// </summary>
        /// <param name="">leftOperand</param>
        /// <param name="">rightOperand</param>
        /// <param name="">associatedObject</param>
        public LE_Tuple(IVal leftOperand, IVal rightOperand, ITuple prevTuple, AptExpression associatedObject):
            base(13, prevTuple, associatedObject) 
        {
            // Operand order matters: operand 0 is the left side of <= and operand 1 the right
            // side, and every rule here depends on that.
            setupOperands(leftOperand, rightOperand);
        }
	}
}
