/*
 * Models a method call in the dataflow graph. The constructor looks up a KnownMethod in the audit
 * data of the call's referenced declaration; when one is found it supplies the result value, the
 * backward constraints and the side-effect answer. Without one the result falls back to the
 * default domain for the call's type, constrain adds nothing, and hasSideEffect defers to the base
 * class.
 */
using java.lang;

using com.elrevia.velbero.@internal.dataflow.flowgraph;
using com.elrevia.velbero.dataflow.flowgraph;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.@internal.dataflow.known;
using com.elrevia.velbero.@internal.dataflow.values;
using com.elrevia.velbero.apt;
using com.ms.vjsharp.cor;

namespace com.elrevia.velbero.@internal.dataflow.tuples
{
	public class CallTuple : VarArgsTuple
	{
		/// <summary>
		/// Null when the referenced declaration is null or carries no KnownMethod audit data.
		/// </summary>
		private KnownMethod meth;
		
		public override System.String mnemo()
		{
			return "CALL";
		}
		public override void  propagateValues()
		{
			AptValueDomain value = null;
			
			if (operands() != null)
			{
				// Refreshes every operand value, last operand first.
				for (int i = operands().Length; (i = i - 1) >= 0; )
				{
					updateOperandValue(i);
				}
			}
			
			// Runs before the voidValues() check, so the basic block's values are updated for a
			// call with side effects even when no result is computed.
			if (this.hasSideEffect())
				((BasicBlock) this.basicBlock()).updateValuesForCall();
			
			if (voidValues())
				return ;
			
			if (meth != null)
			{
				value = meth.propagateValues(this);
			}
			
			// Covers both a missing KnownMethod and one that returns null.
			if (value == null)
			{
				value = com.elrevia.velbero.@internal.dataflow.values.ValueDomain.getDefault(backEndType(), getTypeReference());
			}
			
			setResultValue(value);
		}
		
		/*package*/
		[JavaFlags(0)]
		public override void  constrain(AptValueDomain value, ConstraintCollection coll)
		{
			if (!goodResult())
				return ;
			
			// Backward constraints come only from the KnownMethod; without one, nothing is added.
			if (meth != null)
			{
				meth.constrain(this, value, coll);
			}
		}
		
		public override int getCode()
		{
			return 27;
		}
		public CallTuple(IVal[] operands, ITuple prevTuple, com.elrevia.velbero.apt.AptExpression associatedObject):base(operands, prevTuple, associatedObject)
		{
			AptDeclaration field = associatedObject.getReferencedDeclaration();
			if (field != null)
			{
				meth = (KnownMethod) field.getAuditData(java.lang.Class.FromType(typeof(KnownMethod)));
			}
		}
		
		public override bool hasSideEffect()
		{
			return meth != null?meth.hasSideEffect():base.hasSideEffect();
		}
	}
}
