/*
 * Computes the possible values of an array-length expression and, once that length is known,
 * writes it back into the array variable's object domain. propagateValues derives the result from
 * the operand's current domain. constrain later takes a known result and narrows the operand, so
 * it relies on operandValue(0) still holding the domain propagateValues saw.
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
	
	public class LengthTuple : ExprTuple
	{
		public override System.String mnemo()
		{
			return "LENGTH";
		}
		/// <summary> Update the value of the result based on the values of the operands.</summary>
		public override void  propagateValues()
		{
			AptValueDomain op0v = updateOperandValue(0);
			if (voidValues())
				return ;
			AptValueDomain rv;
			// Only operands whose value type is 15 or 16 are cast to AptObjectDomain. Any other
			// kind, and an object domain with no recorded length, fall through to the default
			// array-index range below.
			if (op0v.getValueType() == 15 || op0v.getValueType() == 16)
				rv = ((AptObjectDomain) op0v).arrayLengthDomain();
			else
				rv = null;
			// An array of several dimensions holds the product of its dimensions' lengths, unknown
			// where they are not kept.
			if (rv != null && ((AptObjectDomain) op0v).getCompileTimeType().getNumberOfArrayDimensions() > 1)
			{
				AptIntegralDomain[] lengths = op0v is ArrayDomain ? ((ArrayDomain) op0v).dimensionLengths : null;
				AptIntegralDomain product = lengths == null ? null : lengths[0];
				for (int i = 1; product != null && i < lengths.Length; i++)
					product = product.doMUL(lengths[i]);
				rv = product;
			}
			if (rv == null)
				rv = com.elrevia.velbero.@internal.dataflow.values.IntegralDomain.defaultDomainForArrayIndex();
			setResultValue(rv);
		}
		
		public override void  constrain(AptValueDomain value, ConstraintCollection coll)
		{
			if (!goodResult())
				return ;
			com.elrevia.velbero.dataflow.flowgraph.IVal op0 = operand(0);
			// Only a variable operand can be narrowed, and only an integral result can serve as a
			// length.
			if (op0 is com.elrevia.velbero.dataflow.flowgraph.IVar && value is AptIntegralDomain)
			{
				AptValueDomain obj = operandValue(0);
				if (obj is com.elrevia.velbero.@internal.dataflow.values.ObjectDomain)
				{
					com.elrevia.velbero.@internal.dataflow.values.ObjectDomain domain = (com.elrevia.velbero.@internal.dataflow.values.ObjectDomain) obj;
					// Rebuilds the object domain with the same mask and types but with the known
					// length range. For example, if a.length is found to be 3, a's domain now
					// records length 3.
					com.elrevia.velbero.@internal.dataflow.values.ObjectDomain newObj = com.elrevia.velbero.@internal.dataflow.values.ObjectDomain.build(domain.getMask(), domain.getCompileTimeType(), domain.frontEndType(), (AptIntegralDomain) value);
					// An array of several dimensions keeps each dimension's length, whose product
					// its Length is, so it is kept as it is.
					if (domain is ArrayDomain && ((ArrayDomain) domain).dimensionLengths != null)
						newObj = (com.elrevia.velbero.@internal.dataflow.values.ObjectDomain) ((ArrayDomain) domain).MemberwiseClone();
					constrainOperand((com.elrevia.velbero.dataflow.flowgraph.IVar) op0, newObj, coll);
				}
			}
		}
		
		public override int getCode()
		{
			return 32;
		}
		
		/// <summary> Constructor for a new <code>LengthTuple</code>.
		/// </summary>
		/// <param name="operandVal">the operand value.
		/// </param>
		/// <param name="prevTuple">the tuple that immediately precedes this Tuple in the tuple-vector.
		/// </param>
		/// <param name="associatedObject">the APT Expression node</param>
		public LengthTuple(com.elrevia.velbero.dataflow.flowgraph.IVal operandVal, com.elrevia.velbero.dataflow.flowgraph.ITuple prevTuple, AptExpression associatedObject) : base(5, prevTuple, associatedObject)
		{
			setupOperand(operandVal);
		}
	}
}
