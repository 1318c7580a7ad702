namespace com.elrevia.velbero.@internal.dataflow.tuples
{
	
	using AptIntegralDomain = com.elrevia.velbero.dataflow.values.AptIntegralDomain;
	using AptValueDomain = com.elrevia.velbero.dataflow.values.AptValueDomain;
	using ConstraintCollection = com.elrevia.velbero.@internal.dataflow.flowgraph.ConstraintCollection;
	using IVar = com.elrevia.velbero.dataflow.flowgraph.IVar;
	using IVal = com.elrevia.velbero.dataflow.flowgraph.IVal;
	using ITuple = com.elrevia.velbero.dataflow.flowgraph.ITuple;
	using AptExpression = com.elrevia.velbero.apt.AptExpression;
	/// <summary> <tt>MulTuple</tt> implements Apt multiplication of its
	/// two operands which may be of {@link FloatingPointDomain} or
	/// {@link IntegralDomain}.
	/// 
	/// </summary>
	/// <seealso cref="AptExpression.MUL">
	/// </seealso>
	public class MulTuple:ExprTuple
	{
		/// <summary> Return the mnemonic opcode for this tuple</summary>
		public override string mnemo()
		{
			// This is the mnemonic printed for this tuple.
			return "MUL";
		}
		
		/// <summary> Propagate value of operands through this MUL_ tuple to produce
		/// its result value.
		/// For integral domains, {@link java.util.zoo.apt.values.IntegralDomain#doMUL}.
		/// For floating point domains, {@link java.util.zoo.apt.values.FloatingPointDomain#doMUL}.
		/// </summary>
		public override void  propagateValues()
		{
			// Both operand domains are refreshed before the void check, so the check sees their
			// current values.
			AptValueDomain leftVal = updateOperandValue(0);
			AptValueDomain rightVal = updateOperandValue(1);
			if (voidValues())
			// bail if the operands are not properly defined
				return ;
			AptValueDomain mulOut;
			
            if (leftVal is AptIntegralDomain && rightVal is AptIntegralDomain)
			{
				mulOut = ((AptIntegralDomain) leftVal).doMUL((AptIntegralDomain) rightVal);
			}
			else if (leftVal is com.elrevia.velbero.dataflow.values.AptFloatingPointDomain && rightVal is com.elrevia.velbero.dataflow.values.AptFloatingPointDomain)
			{
				mulOut = ((com.elrevia.velbero.dataflow.values.AptFloatingPointDomain) leftVal).doMUL((com.elrevia.velbero.dataflow.values.AptFloatingPointDomain) rightVal);
			}
			else
				mulOut = leftVal;
			setResultValue(mulOut);
		}
		
		
		/// <summary> Notify this tuple of a new value.  Constraints of the new value and all
		/// the current operand values will be returned in the <tt>ConstraintCollection</tt>.
		/// 
		/// </summary>
		/// <param name="">coll ConstraintCollection into which to add constraints</param>
		/// <seealso cref="DIV_Tuple.constrain">
		/// </seealso>
		/// <param name="">value new value to constrain</param>
		public override void  constrain(AptValueDomain value, ConstraintCollection coll)
		{
			// Only a valid result is used to narrow anything.
			if (!goodResult())
				return ;
			
			IVal leftOperand = operand(0);
			AptValueDomain leftVal = operandValue(0);
			IVal rightOperand = operand(1);
			AptValueDomain rightVal = operandValue(1);

            // Each variable operand is narrowed against the other operand. The same rule is used
            // for both sides because multiplication is commutative.
            if (leftOperand is IVar)
			{
				constrainForMul(value, (IVar) leftOperand, leftVal, rightVal, coll);
			}
            if (rightOperand is IVar)
			{
				constrainForMul(value, (IVar) rightOperand, rightVal, leftVal, coll);
			}
		}
		
		/// <summary>
		/// Narrowing happens only when the other operand is a constant; if neither operand is
		/// constant, nothing is narrowed.
		/// </summary>
		private static void  constrainForMul(AptValueDomain val, com.elrevia.velbero.dataflow.flowgraph.IVar op0, AptValueDomain op0v, AptValueDomain op1v, ConstraintCollection coll)
		{
            if (val is AptIntegralDomain) {
                if (op1v.isConstant()) {
                    AptIntegralDomain op0int = (AptIntegralDomain)op0v;
                    AptIntegralDomain op1int = (AptIntegralDomain)op1v;
                    AptIntegralDomain valint = (AptIntegralDomain)val;

                    // The result divided by the constant gives the values op0 could have held. For
                    // example, a result in [6, 12] with a constant of 3 gives [2, 4]. This is then
                    // intersected with op0's current domain.
                    AptIntegralDomain constrain = valint.doDIV(op1int);
                    constrainOperand(op0, constrain.intersect(op0int), 
                                     coll);
                }
            }
            else if (val is com.elrevia.velbero.dataflow.values.AptFloatingPointDomain && op1v.isConstant()) {
                com.elrevia.velbero.dataflow.values.AptFloatingPointDomain op0int = (com.elrevia.velbero.dataflow.values.AptFloatingPointDomain)op0v;
                com.elrevia.velbero.dataflow.values.AptFloatingPointDomain op1int = (com.elrevia.velbero.dataflow.values.AptFloatingPointDomain)op1v;
                com.elrevia.velbero.dataflow.values.AptFloatingPointDomain valint = (com.elrevia.velbero.dataflow.values.AptFloatingPointDomain)
                    val;
                
                com.elrevia.velbero.dataflow.values.AptFloatingPointDomain constrain = 
                    valint.doDIV(op1int);
                
                // The floating-point case follows the same divide-then-intersect rule, so op0 only
                // ever narrows.
                constrainOperand(op0, constrain.intersect(op0int), coll);
            }
		}
		
		/// <summary> Return tupleCode for this tuple type</summary>
		public override int getCode()
		{
			// This is the tuple code for MUL.
			return 1;
		}
        /// <summary>
        /// Create a new MUL tuple with the supplied left and right operands.
        /// <u> Should not call this constructor externally</u> -- use the appropriate factory.
        /// </summary>
        /// <param name="">leftOperand</param>
        /// <param name="">rightOperand</param>
        /// <param name="">associatedObject</param>
        public MulTuple(IVal leftOperand, IVal rightOperand, ITuple prevTuple, AptExpression associatedObject) 
            : base(prevTuple, associatedObject) 
        {
            setupOperands(leftOperand, rightOperand);
        }
	}
}
