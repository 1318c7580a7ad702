namespace com.elrevia.velbero.@internal.dataflow.tuples
{
	
	using AptBadDomain = com.elrevia.velbero.dataflow.values.AptBadDomain;
	using AptBooleanConstant = com.elrevia.velbero.dataflow.values.AptBooleanConstant;
	using AptBooleanDomain = com.elrevia.velbero.dataflow.values.AptBooleanDomain;
	using AptFloatingPointDomain = com.elrevia.velbero.dataflow.values.AptFloatingPointDomain;
	using AptIntegralDomain = com.elrevia.velbero.dataflow.values.AptIntegralDomain;
	using AptValueDomain = com.elrevia.velbero.dataflow.values.AptValueDomain;
	using BooleanConstant = com.elrevia.velbero.@internal.dataflow.values.BooleanConstant;
	using BooleanDomain = com.elrevia.velbero.@internal.dataflow.values.BooleanDomain;
	using FloatingPointDomain = com.elrevia.velbero.@internal.dataflow.values.FloatingPointDomain;
	using IntegralDomain = com.elrevia.velbero.@internal.dataflow.values.IntegralDomain;
	using ConstraintCollection = com.elrevia.velbero.@internal.dataflow.flowgraph.ConstraintCollection;
	using IVal = com.elrevia.velbero.dataflow.flowgraph.IVal;
	using IVar = com.elrevia.velbero.dataflow.flowgraph.IVar;
	using ITuple = com.elrevia.velbero.dataflow.flowgraph.ITuple;
	using AptExpression = com.elrevia.velbero.apt.AptExpression;
	/// <summary> <tt>LT_Tuple</tt> implements Apt pointwise &lt; of its
	/// two operands which may be integral or floating.
	/// 
	/// </summary>
	/// <seealso cref="AptExpression.LT">
	/// </seealso>
	public class LT_Tuple:ExprTuple
	{
		/// <summary> Return the mnemonic opcode for this tuple</summary>
		public override string mnemo()
		{
			// This is the mnemonic printed for this tuple.
			return "LT";
		}
		
		/// <summary> Propagate value of operands through this LT_ tuple to produce
		/// its result value.  If defined, <tt>x &lt; y </tt> has the following values:
		/// <p>
		/// For <tt>IntegralDomain</tt>:<br>
		/// &nbsp true if <tt>y.high &gt; x.low</tt> u<br>
		/// &nbsp false if <tt>x.high &gt;= y.low</tt> u<br>
		/// &nbsp logical AND of high bits was non-zero</tt><br>
		/// &nbsp logical OR of low bits was zero</tt><br>
		/// <p>
		/// For <tt>FloatingPointDomain</tt>:<br>
		/// &nbsp true if <tt>y.high &gt; x.low</tt> u<br>
		/// &nbsp false if <tt>x.high >= y.low</tt> u<br>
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
		/// 
		/// </summary>
		/// <seealso cref="AptValueDomain.doLT">
		/// </seealso>
		/// <seealso cref="AptFloatingPointDomain.doLT">
		/// </seealso>
		public override void  propagateValues()
		{
			// Both operand domains are refreshed before the void check, so the check sees their
			// current values.
			AptValueDomain leftVal = updateOperandValue(0);
			AptValueDomain rightVal = updateOperandValue(1);
			
			if (voidValues())
			// bail if the operands are not properly defined
				return ;
			AptValueDomain ltOut;
			
			// The symbolic shortcut is the same as in LE and excludes the same value types. Here
			// the recorded relation makes x < y fail, so the result is the constant false.
			if ((operand(0) is IVar) && operand(0).getValueType() != 10 && operand(0).getValueType() != 11 && (operand(1) is IVar)
				&& (hasSymbolicValue(operand(0), 1) || hasSymbolicValue(operand(1), 0)))
			{
				ltOut = BooleanConstant.forFalse();
			}
			else if (leftVal is AptIntegralDomain && rightVal is AptIntegralDomain)
			{
				ltOut = ((AptIntegralDomain) leftVal).doLT((AptIntegralDomain) rightVal);
			}
			else if (leftVal is AptFloatingPointDomain && rightVal is AptFloatingPointDomain)
			{
				ltOut = ((AptFloatingPointDomain) leftVal).doLT((AptFloatingPointDomain) rightVal);
			}
			else
				ltOut = BooleanDomain.getDefault();
			setResultValue(ltOut);
		}
		
		/// <summary> Notify this tuple of a new value.  Constraints of ths new value and all
		/// the current operand values will be returned in the <tt>ConstraintCollection</tt>.
		/// <p>
		/// If new value is false, both operands must be max and min.
		/// 
		/// </summary>
		/// <param name="">coll ConstraintCollection into which to add constraints</param>
		/// <seealso cref="LE_Tuple.constrain">
		/// </seealso>
		/// <seealso cref="GE_Tuple.constrain">
		/// </seealso>
		/// <seealso cref="GT_Tuple.constrain">
		/// </seealso>
		/// <param name="">value new value to constrain</param>
		public override void  constrain(AptValueDomain value, ConstraintCollection coll)
		{
			if (!goodResult())
				return ;
			// Only a definite true or false result narrows the operands.
			if (!(value is AptBooleanConstant))
				return ;
			bool result = ((AptBooleanConstant) value).getValue();
			IVal leftOperand = operand(0);
			AptValueDomain leftVal = operandValue(0);
			IVal rightOperand = operand(1);
			AptValueDomain rightVal = operandValue(1);

            if (leftOperand is IVar)
			{
				// If x < y is false, then x >= y holds, so the left side is narrowed with the
				// greater-or-equal rule.
				if (result)
					constrainForLt((IVar) leftOperand, leftVal, rightVal, coll);
				else
					GE_Tuple.constrainForGe((IVar) leftOperand, leftVal, rightVal, coll);
			}
            // The right side uses the mirrored relation: x < y means y > x, and x >= y means y <=
            // x. The operands are passed in swapped order for this.
            if (rightOperand is IVar)
			{
				if (result)
					GT_Tuple.constrainForGt((IVar) rightOperand, rightVal, leftVal, coll);
				else
					LE_Tuple.constrainForLe((IVar) rightOperand, rightVal, leftVal, coll);
			}
		}
		
		/// <summary>
		/// Narrows op0 for op0 &lt; op1 by capping op0 below op1's current high value. Nothing is
		/// done when either domain is null.
		/// </summary>
		public static void  constrainForLt(com.elrevia.velbero.dataflow.flowgraph.IVar op0, AptValueDomain op0v, AptValueDomain op1v, ConstraintCollection coll)
		{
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
					{
						AptIntegralDomain val0 = (AptIntegralDomain) op0v;
						AptIntegralDomain val1 = (AptIntegralDomain) op1v;
						long val1min = val1.minTypeValue();
						long val1high = val1.getHighValue();
						// Integers use a strict bound of high minus 1. For example, if op1 is in
						// [3, 9], op0 is capped at 8. The test keeps long.MinValue from wrapping
						// around to long.MaxValue.
						if (val1high != long.MinValue)
							val1high -= 1; // constrain op0 < op1
						constrainOperand(op0, IntegralDomain.intersectRange(val0, (long) val1min, (long) val1high), coll);
					}
					return ;
				
				case 10: 
				case 11: 
					
					{
						AptFloatingPointDomain val0 = (AptFloatingPointDomain) op0v;
						AptFloatingPointDomain val1 = (AptFloatingPointDomain) op1v;
						double val1min = val1.minTypeValue();
						double val1high = val1.getHighValue();
						// There is no next-lower double to step to, so high is lowered by a
						// relative amount, or by the smallest double when that is zero. For
						// example, a high of 2.0E+3 is reduced by 1.0E-12.
						// The step is skipped when high is -Double.MAX_VALUE or infinite.
						if (val1high != -java.lang.Double.MAX_VALUE && !double.IsInfinity(val1high))
						{
							double doublePrecision = 2.0E+15; // epsilon = 10e-15.7 (53 bits), round up; approximately
							
							double val1Delta = System.Math.Max(System.Math.Abs(val1high) / doublePrecision, double.Epsilon);
							val1high -= val1Delta;
						}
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
			// This is the tuple code for LT.
			return 10;
		}
        /// <summary>
        /// Create a new LT_ tuple with the supplied left and right operands.
        /// <u> Should not call this constructor externally</u> -- use the appropriate factory.
        /// </summary>
        /// <param name="">leftOperand</param>
        /// <param name="">rightOperand</param>
        /// <param name="">associatedObject</param>
        public LT_Tuple(IVal leftOperand, IVal rightOperand, ITuple prevTuple, AptExpression associatedObject) 
            : base(13, prevTuple, associatedObject) 
        {
            setupOperands(leftOperand, rightOperand);
        }
	}
}
