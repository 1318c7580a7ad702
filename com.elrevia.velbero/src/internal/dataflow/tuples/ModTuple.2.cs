namespace com.elrevia.velbero.@internal.dataflow.tuples
{
	
	using AptIntegralDomain = com.elrevia.velbero.dataflow.values.AptIntegralDomain;
	using AptValueDomain = com.elrevia.velbero.dataflow.values.AptValueDomain;
	using BadDomain = com.elrevia.velbero.@internal.dataflow.values.BadDomain;
	using IntegralDomain = com.elrevia.velbero.@internal.dataflow.values.IntegralDomain;
	using ConstraintCollection = com.elrevia.velbero.@internal.dataflow.flowgraph.ConstraintCollection;
	using IVar = com.elrevia.velbero.dataflow.flowgraph.IVar;
	using IVal = com.elrevia.velbero.dataflow.flowgraph.IVal;
	using ITuple = com.elrevia.velbero.dataflow.flowgraph.ITuple;
	using AptExpression = com.elrevia.velbero.apt.AptExpression;
	/// <summary> <tt>ModTuple</tt> implements Apt modulus of its
	/// two operands which may be integral or floating.  This tuple is used <u>only</u>
	/// to compute backpropagation constraints for the other operator; it has
	/// no value domains of its own.
	/// 
	/// </summary>
	/// <seealso cref="AptExpression.MOD">
	/// </seealso>
	public class ModTuple:ExprTuple
	{
		/// <summary> Return the mnemonic opcode for this tuple</summary>
		public override string mnemo()
		{
			// This is the mnemonic printed for this tuple.
			return "MOD";
		}
		
		/// <summary> Propagate value of operands through this MOD_ tuple to produce
		/// its result value.
		/// For integral domains, {@link java.util.zoo.apt.values.IntegralDomain#doMOD}.
		/// For floating point domains, {@link java.util.zoo.apt.values.FloatingPointDomain#doMOD}.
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
			AptValueDomain modOut;
			
            if (leftVal is AptIntegralDomain && rightVal is AptIntegralDomain)
			{
				modOut = ((AptIntegralDomain) leftVal).doMOD((AptIntegralDomain) rightVal);
			}
			else if (leftVal is com.elrevia.velbero.dataflow.values.AptFloatingPointDomain && rightVal is com.elrevia.velbero.dataflow.values.AptFloatingPointDomain)
			{
				modOut = ((com.elrevia.velbero.dataflow.values.AptFloatingPointDomain) leftVal).doMOD((com.elrevia.velbero.dataflow.values.AptFloatingPointDomain) rightVal);
			}
			else
				modOut = BadDomain.get();
			setResultValue(modOut);
		}
		
		
		/// <summary> Notify this tuple of a new value.  Constraints of the new value and all
		/// the current operand values will be returned in the <tt>ConstraintCollection</tt>.
		/// 
		/// </summary>
		/// <param name="">coll ConstraintCollection into which to add constraints
		/// </param>
		/// <param name="">value new value to constrain
		/// </param>
		public override void  constrain(AptValueDomain value, ConstraintCollection coll)
		{
			// Only a valid result is used to narrow anything.
			if (!goodResult())
				return ;
			
			IVal leftOperand = operand(0);
			AptValueDomain leftVal = operandValue(0);
			AptValueDomain rightVal = operandValue(1);

            // Only the left operand, the dividend, is ever narrowed; the divisor is never
            // constrained here.
            if (leftOperand is IVar)
			{
				constrainForMod(value, (IVar) leftOperand, leftVal, rightVal, coll);
			}
		}
		
		/// <summary>
		/// Narrowing happens only when both the result and the divisor are single constants.
		/// </summary>
		private static void  constrainForMod(AptValueDomain val, com.elrevia.velbero.dataflow.flowgraph.IVar op0, AptValueDomain op0v, AptValueDomain op1v, ConstraintCollection coll)
		{
            if (val is AptIntegralDomain && op1v.isConstant() &&
                val.isConstant()) {
                AptIntegralDomain op0int = (AptIntegralDomain)op0v;
                AptIntegralDomain op1int = (AptIntegralDomain)op1v;
                AptIntegralDomain valint = (AptIntegralDomain)val;

                long mask = op1int.getLowValue();
                // The divisor's value is used as a mask, and this test passes only when the
                // divisor has at most one bit set. In that case x % mask keeps the low bits
                // selected by mask - 1.
                if ((mask & (mask-1)) == 0) {
                    // The range of op0 is kept. The low bits selected by mask - 1 take their
                    // known-zero and known-one state from the result. For example, with mask = 8
                    // and a result of 5, the low three bits of op0 become known ones at 101 and
                    // known zeros at 010.
                    AptIntegralDomain constrain = 
                        IntegralDomain.build(val.getValueType(), 
                                             op0int.getLowValue(), 
                                             op0int.getHighValue(),
                                             op0int.getZeroBitMask() |
                                               (valint.getZeroBitMask()^-1) & 
                                               (mask -1),
                                             op0int.getOnesBitMask() |
                                               valint.getOnesBitMask() & 
                                               (mask -1),
                                             3);
                    // The result is intersected with op0's current domain, so this narrowing can
                    // only shrink what op0 already allows.
                    constrainOperand(op0, constrain.intersect(op0int), coll);
                }
            }
		}
		
		/// <summary> Return tupleCode for this tuple type</summary>
		public override int getCode()
		{
			// This is the tuple code for MOD.
			return 3;
		}
        /// <summary>
        /// Create a new MOD tuple with the supplied left and right operands.
        /// <u> Should not call this constructor externally</u> -- use the appropriate factory.
        /// </summary>
        /// <param name="">leftOperand</param>
        /// <param name="">rightOperand</param>
        /// <param name="">associatedObject</param>
        public ModTuple(IVal leftOperand, IVal rightOperand, ITuple prevTuple, AptExpression associatedObject) 
            : base(prevTuple, associatedObject) 
        {
            setupOperands(leftOperand, rightOperand);
        }
	}
}
