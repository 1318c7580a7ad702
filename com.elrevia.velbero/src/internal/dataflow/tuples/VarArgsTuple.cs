/*
 * Base for nodes with a variable-length operand array, such as calls, where the whole array is
 * supplied at construction and single slots may be replaced later. getCalledDeclarations resolves
 * the call's referenced declaration and widens it to that declaration plus every overrider, so
 * later analysis can consider each method that might run at this call site.
 */
using com.ms.vjsharp.lang;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow.flowgraph;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.@internal.dataflow.flowgraph;

namespace com.elrevia.velbero.@internal.dataflow.tuples
{
	public abstract class VarArgsTuple : ExprTuple
	{
		/// <summary> Note that he operands of this tuple are defined as the values passed
		/// on entry to this method. If opernad i is an AptObject being passed
		/// to the method by reference then operand i+1 is the (out) value
		/// available after the method returns.
		/// </summary>
		public /* internal */ void  setOperand(int operandNumber, IVal value)
		{
			// Replaces the slot in place; the index must lie within the array given to the
			// constructor, or the array access throws.
			this.operandArray[operandNumber] = value;
		}
		
		/// <summary> Obtain the type checked method declaration corresponding to this call.
		/// Note: augmentation is performed later on, so that the declarations are respected.
		/// For non-type checked calls, return null.
		/// </summary>
		public virtual AptDeclaration getCalledDeclaration()
		{
			AptObject obj = getAptObject();
			// Casts the associated object to an expression, so this relies on the tuple having
			// been built with one.
			return ((AptExpression) obj).getReferencedDeclaration();
		}
		
		/// <summary> Obtain the set of augmented type-checked method declarations corresponding to this call.
		/// Note: augmentation is performed later on, so that the declarations are respected.
		/// For non-type checked calls, return an empty set.
		/// </summary>
		public virtual AptDeclaration[] getCalledDeclarations()
		{
			// Expects the declaration to be a method; a null declaration returns the shared empty
			// array.
			AptMethod decl = (AptMethod) getCalledDeclaration();
			if (decl == null)
				return emptyDeclSet;
			AptMethod[] overriders = decl.getOverriders();
			if (overriders.Length != 0)
			{
				int size = overriders.Length + 1;
				// The declaration itself always comes first, followed by its overriders in their
				// given order; for example, with two overriders the array has three entries.
				AptDeclaration[] result = new AptDeclaration[size];
				result[0] = decl;
				SupportClass.ArraySupport.ArrayCopy(overriders, 0, result, 1, overriders.Length);
				return result;
			}
			else
			{
				int size = 1;
				AptDeclaration[] result = new AptDeclaration[size];
				result[0] = decl;
				return result;
			}
		}
		
		public /* internal */ VarArgsTuple(IVal[] operands, ITuple prevTuple, AptExpression associatedObject):
			base(prevTuple, associatedObject)
		{
			// The array reference is stored, not duplicated, so the caller's array and later
			// setOperand calls share the same slots.
			this.operandArray = operands;
		}
		
		public /* internal */ VarArgsTuple(IVal[] operands, int backEndTypeValue, ITuple prevTuple, AptObject associatedObject):
			base(backEndTypeValue, prevTuple, associatedObject)
		{
			this.operandArray = operands;
		}
		/// <summary>
		/// Shared zero-length result for calls without a declaration; being empty, it cannot be
		/// altered by callers.
		/// </summary>
		private static readonly AptDeclaration[] emptyDeclSet = new AptDeclaration[0];
	}
}
