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
	using ConstraintCollection = com.elrevia.velbero.@internal.dataflow.flowgraph.ConstraintCollection;
	using IVal = com.elrevia.velbero.dataflow.flowgraph.IVal;
	using IVar = com.elrevia.velbero.dataflow.flowgraph.IVar;
	using ITuple = com.elrevia.velbero.dataflow.flowgraph.ITuple;
	using AptExpression = com.elrevia.velbero.apt.AptExpression;
	/// <summary> <tt>NE_Tuple</tt> implements Apt pointwise != of its
	/// two operands which must be integral or floating point.
	/// Beware of the floating point values, we don't directly support ne, given that
	/// it's kind of an ill defined concept in this domain.
	/// 
	/// </summary>
	/// <seealso cref="AptExpression.NE">
	/// </seealso>
	public class NE_Tuple:ExprTuple
	{
		/// <summary> Return the mnemonic opcode for this tuple</summary>
		public override string mnemo()
		{
			// This is the mnemonic printed for this tuple.
			return "NE";
		}
		
		/// <summary> Propagate value of operands through this NE_ tuple to produce
		/// its result value.  If defined, <tt>x != y</tt> has the following values:
		/// <p>
		/// For <tt>IntegralDomain</tt>:<br>
		/// &nbsp false if <tt>x.high == x.low == y.high == y.low</tt> and <br>
		/// &nbsp &nbsp logical AND of high bits was non-zero</tt><br>
		/// &nbsp &nbsp logical OR of low bits was zero</tt><br>
		/// &nbsp true if <tt>x.low &gt; y.high</tt> or <tt> x.high &lt; y.low</tt> and <br>
		/// &nbsp &nbsp logical AND of high bits was non-zero</tt><br>
		/// &nbsp &nbsp logical OR of low bits was zero</tt><br>
		/// <p>
		/// For <tt>FloatingPointDomain</tt>:<br>
		/// &nbsp false if <tt>x.high == x.low == y.high == y.low</tt><br>
		/// &nbsp true if <tt> y.high &lt; x.low</tt> or <br>
		/// &nbsp true if <tt>x.high &lt; y.low</tt> <br>
		/// <p>
		/// For <tt>CombinedDomain</tt>:<br>
		/// &nbsp false if <tt>x.high &lt;= y.low</tt> and <br>
		/// &nbsp &nbsp logical AND of high bits was non-zero</tt><br>
		/// &nbsp &nbsp logical OR of low bits was zero</tt><br>
		/// &nbsp true if <tt>x.low &gt; y.high</tt> and <br>
		/// &nbsp &nbsp logical AND of high bits was non-zero</tt><br>
		/// &nbsp &nbsp logical OR of low bits was zero</tt><br>
		/// <p>
		/// If domain is invalid or undefined, {@link Apt#BooleanDomain}
		/// </summary>
		/// <seealso cref="AptIntegralDomain.doNE">
		/// </seealso>
		/// <seealso cref="AptFloatingPointDomain.doNE">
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
			AptValueDomain neOut;
			
			// The symbolic shortcut is the same as in LE and LT and excludes the same value types.
			// Here the recorded relation gives x != y as the constant false.
			if ((operand(0) is IVar) && operand(0).getValueType() != 10 && operand(0).getValueType() != 11 && (operand(1) is IVar)
				&& (hasSymbolicValue(operand(0), 1) || hasSymbolicValue(operand(1), 0)))
			{
				neOut = BooleanConstant.forFalse();
			}
			else if (leftVal is AptIntegralDomain && rightVal is AptIntegralDomain)
			{
				neOut = ((AptIntegralDomain) leftVal).doNE((AptIntegralDomain) rightVal);
			}
			else if (leftVal is AptFloatingPointDomain && rightVal is AptFloatingPointDomain)
			{
				neOut = ((AptFloatingPointDomain) leftVal).doNE((AptFloatingPointDomain) rightVal);
			}
			else if (leftVal is AptBooleanDomain && rightVal is AptBooleanDomain)
			{
				neOut = ((AptBooleanDomain) leftVal).doNE((AptBooleanDomain) rightVal);
			}
			else if (leftVal is AptObjectDomain && rightVal is AptObjectDomain)
			{
				neOut = ((AptObjectDomain) leftVal).doNE((AptObjectDomain) rightVal);
			}
			else
				neOut = BooleanDomain.getDefault();
			setResultValue(neOut);
		}
		
		/// <summary> Notify this tuple of a new value.  Constraints of ths new value and all
		/// the current operand values will be returned in the <tt>ConstraintCollection</tt>.
		/// <p>
		/// If new value is true, both operands must be max and min (equal).
		/// 
		/// </summary>
		/// <param name="">coll ConstraintCollection into which to add constraints</param>
		/// <param name="">value new value to constrain</param>
		public override void  constrain(AptValueDomain value, ConstraintCollection coll)
		{
			// The NE result is inverted so that the equality rule can be reused. A true NE result
			// gives false, meaning the operands are not equal, and a false NE result gives true,
			// meaning they are equal.
			bool complementResult = true;
			
			if (!goodResult())
				return ;
			// Only a definite true or false result narrows the operands.
			if (!(value is AptBooleanConstant))
				return ;
			bool result = ((AptBooleanConstant) value).getValue() ^ complementResult;
			IVal leftOperand = operand(0);
			AptValueDomain leftVal = operandValue(0);
			IVal rightOperand = operand(1);
			AptValueDomain rightVal = operandValue(1);

            // Each variable operand is narrowed by the equality rule against the other, with the
            // operands passed in swapped order for the right side.
            if (leftOperand is IVar)
			{
				EQ_Tuple.constrainForEq(result, (IVar) leftOperand, leftVal, rightVal, coll);
			}

            if (rightOperand is IVar)
			{
				EQ_Tuple.constrainForEq(result, (IVar) rightOperand, rightVal, leftVal, coll);
			}
		}
		/// <summary> Return tupleCode for this tuple type</summary>
		public override int getCode()
		{
			// This is the tuple code for NE.
			return 20;
		}

        /// <summary>
        /// Create a new NE_ tuple with the supplied left and right operands.
        /// <u> Should not call this constructor externally</u> -- use the appropriate factory.
        /// </summary>
        /// <param name="">leftOperand</param>
        /// <param name="">rightOperand</param>
        /// <param name="">associatedObject</param>
        public NE_Tuple(IVal leftOperand, IVal rightOperand, ITuple prevTuple, AptExpression associatedObject) 
            : base(13, prevTuple, associatedObject) 
        {
            setupOperands(leftOperand, rightOperand);
        }
	}
}
