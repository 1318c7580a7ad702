/*
 * Models a call step whose result value, operand constraints and side-effect answer come from the
 * called method's KnownMethod information, with type defaults used when there is none. The
 * constructor looks up that information and detects direct init calls. propagateValues then
 * refreshes the operands, lets the basic block react to side effects and sets the result.
 */
using com.ms.vjsharp;

namespace com.elrevia.velbero.@internal.dataflow.tuples
{
	/// <summary> a call to {@link JmethodCallExpression} or to
	/// {@link JnewClassCallExpression} or to
	/// {@link Java2LegacyExpression}(java2legacy.create*)
	/// 
	/// <p> constructed with
	/// &nbsp;<code>[result?receiver:][this+][arguments]<sub>*</sub></code>
	/// 
	/// </summary>
	public class CallTuple:VarArgsTuple
	{
		// true if the init call of an object we know the class of
		// (ie instantiation call)
		private bool isDirectInit;

		/// <summary>
		/// Set in the constructor from the referenced method's getKnownInfo. It stays null when the
		/// declaration is not a method, and then the tuple uses default results and the base
		/// side-effect answer, and adds no constraints.
		/// </summary>
		private com.elrevia.velbero.@internal.dataflow.known.KnownMethod knownInfo;

		public override string mnemo()
		{
			return "CALL";
		}

		/// <summary> by default the return value is set to be a default value
		/// of the type of current tuple, unless there is some knownInfo
		/// about method being called; then the result of calling
		/// knownInfo.propagateValues
		/// 
		/// sets the value of the result variable
		/// </summary>
		public override void  propagateValues()
		{
			com.elrevia.velbero.dataflow.values.AptValueDomain value = null;
			if (this.operands() != null)
			{
				for (int i = this.operands().Length; --i >= 0; )
				{
					updateOperandValue(i);
				}
			}

			// The basic block is updated before the void check, so a side-effecting call updates
			// it even when the call yields no result.
			if (hasSideEffect())
			{
				((com.elrevia.velbero.@internal.dataflow.flowgraph.BasicBlock) this.basicBlock()).updateValuesForCall();
			}

			// A direct init call skips this early return, so it still gets an object value.
			if (!isDirectInit && voidValues())
			{
				return ;
			}
			if (knownInfo != null)
			{
				value = knownInfo.propagateValues(this);
			}
			// knownInfo may return null. A direct init call then gets an object domain over its
			// own type reference.
			if (value == null)
			{
				if (isDirectInit)
					value = com.elrevia.velbero.@internal.dataflow.values.ObjectDomain.build(10, getTypeReference(), getTypeReference());
				else
					value = com.elrevia.velbero.@internal.dataflow.values.ValueDomain.getDefault(backEndType(), getTypeReference());
			}
			setResultValue(value);
		}

		[com.ms.vjsharp.cor.JavaFlags(0)]
		public override void  constrain(com.elrevia.velbero.dataflow.values.AptValueDomain value, com.elrevia.velbero.@internal.dataflow.flowgraph.ConstraintCollection coll)
		{
			if (!goodResult())
			{
				return;
			}
			// Without knownInfo, no constraints are added.
			if (knownInfo != null)
			{
				knownInfo.constrain(this, value, coll);
			}
		}

		public override int  getCode()
		{
			return 27;
		}

		/// <summary>Constructor for CallTuple
		/// 
		/// </summary>
		/// <param name="operands">All operands of the tuple.
		/// </param>
		/// <param name="prevTuple">previous tuple in the PDU.
		/// </param>
		/// <param name="associatedObject">The corresponding expression node.
		/// </param>
		public CallTuple(com.elrevia.velbero.dataflow.flowgraph.IVal[] operands, com.elrevia.velbero.dataflow.flowgraph.ITuple prevTuple, com.elrevia.velbero.apt.AptExpression associatedObject)
				: base(operands, prevTuple, associatedObject)
		{
			isDirectInit = false;
			com.elrevia.velbero.apt.AptDeclaration decl = associatedObject.getReferencedDeclaration();
			if (decl is com.elrevia.velbero.apt.AptMethod)
			{
				knownInfo = (com.elrevia.velbero.@internal.dataflow.known.KnownMethod) ((com.elrevia.velbero.apt.AptMethod) decl).getKnownInfo();
				// isDirectInit is set only for a method declaration of this kind reached through a
				// method call expression.
				if (decl.getKind() == com.elrevia.velbero.apt.AptObject.CONSTRUCTOR_DECLARATION && associatedObject is com.elrevia.velbero.apt.AptMethodCallExpression)
				{
					isDirectInit = ((com.elrevia.velbero.apt.AptMethodCallExpression) associatedObject).isDirectInitCall();
				}
			}
		}

		public override bool hasSideEffect()
		{
			// propagateValues also depends on this answer to decide whether the basic block
			// updates its values.
			if (knownInfo != null)
			{
				return knownInfo.hasSideEffect();
			}
			else
			{
				return base.hasSideEffect();
			}
		}
	}
}
