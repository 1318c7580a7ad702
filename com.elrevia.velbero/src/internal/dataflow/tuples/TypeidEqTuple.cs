/*
 * Models a type-identity check on one operand as a boolean-valued dataflow node. propagateValues
 * reads the operand's current domain and compares its front-end type with the checked type taken
 * from the instanceof expression. A match gives constant true; a mismatch, or an object that can
 * only be null, gives false; anything else stays the default boolean domain. constrain works the
 * other way: when a branch fixes the result to true, it narrows the operand variable's object
 * domain to the checked type and pushes that onto the constraint collection.
 */
using com.ms.vjsharp.lang;
using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow.flowgraph;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.@internal.dataflow.flowgraph;
using com.elrevia.velbero.@internal.dataflow.values;

namespace com.elrevia.velbero.@internal.dataflow.tuples
{
	public class TypeidEqTuple : ExprTuple
	{
		public override String mnemo()
		{
			return "TYPEID_EQ";
		}

		public override void propagateValues()
		{
			AptValueDomain op = updateOperandValue(0);
			// Stops before any result is set when voidValues reports so.
			if (voidValues())
				return;
			AptValueDomain res = BooleanDomain.getDefault();
			if (op is AptIntegralDomain)
			{
				if (op.frontEndType() != null)
				{
					if (op.frontEndType().Equals(checkedType))
					{
						res = BooleanConstant.forTrue();
					}
					else
					{
						res = BooleanConstant.forFalse();
					}
				}
			}
			else if (op is AptObjectDomain)
			{
				AptObjectDomain odom = (AptObjectDomain) op;
				// An object that can never be non-null can never match, so the check is false.
				if (!odom.mayBeNonNull())
				{
					res = BooleanConstant.forFalse();
				}
				else if (odom.frontEndType() != null && odom.frontEndType().Equals(checkedType) && !odom.mayBeNull())
				{
					// Is dynamic type AND compile time type OK?
					res = BooleanConstant.forTrue();
				}
			}
			setResultValue(res);
		}

		public /* internal */ override void  constrain(AptValueDomain value, ConstraintCollection coll)
		{
			// if TYPEID_EQ == FALSE, nothing is revealed about the operand.
			// if TYPEID_EQ == TRUE, constrain the operand to being of the checked type.
			if (!goodResult())
				return ;
			// Only a constant result narrows anything; a boolean domain that may be either value
			// leaves the operand alone.
			if (!(value is AptBooleanConstant))
				return ;
			bool check = ((AptBooleanConstant) value).getValue();
			
			IVal op0 = operand(0);
			AptValueDomain op0v = operandValue(0);
			
			if (op0 is Var)
			{
				Var var = (Var) op0;
				if (var.getVariableKind() == 2 || var.getVariableKind() == 3)
				{
					if (check && op0v is AptObjectDomain)
					{
						AptValueDomain newValue;
						AptObjectDomain objDomain = (AptObjectDomain) op0v;
						
						// Intersecting keeps what was already known about the operand while
						// restricting it to the checked type as both compile and runtime type.
						newValue = objDomain.intersect(ObjectDomain.build(8, checkedType, checkedType));

						coll.push(var, newValue);
					}
				}
			}
		}

		public override int getCode()
		{
			return 71;
		}

		/// <summary>
		/// Taken from the instanceof expression in the constructor and compared by Equals against
		/// the operand's front-end type.
		/// </summary>
		private AptType checkedType;

		public TypeidEqTuple(IVal operand, ITuple prevTuple, AptInstanceofExpression associatedObject):
			base(13, prevTuple, associatedObject)
		{
			checkedType = associatedObject.getCheckedType();
			setupOperand(operand);
		}
	}
}
