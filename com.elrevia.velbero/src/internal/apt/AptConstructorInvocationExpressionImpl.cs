/*
 * Method-call expression for a super(..) or this(..) call, storing which of the two forms it is.
 */
using System;
using com.elrevia.velbero.apt;

namespace com.elrevia.velbero.@internal.apt
{
	
	public class AptConstructorInvocationExpressionImpl : AptMethodCallExpressionImpl, AptConstructorInvocationExpression
	{
		/// <summary> Tell if this is a super(..) call.
		///
		/// </summary>
		/// <returns> true if call is super(..)
		///</returns>
		public virtual bool isSuperCall()
		{
			
			return isSuper;
		}
		
		/// <summary> Tell if this is a this(..) call.
		///
		/// </summary>
		/// <returns> true if call is this(..)
		///</returns>
		public virtual bool isThisCall()
		{
			bool invert = true;
			
			// XOR with true negates, so every call is exactly one of the two forms: isSuper false
			// means a this(..) call.
			return isSuper ^ invert;
		}
		
		private bool isSuper;
		
		public override void  visit(AptVisitor visitor)
		{
			visitor.visitConstructorInvocationExpression(this);
		}
		
		/// <summary>
		/// The result type is always AptTypeImpl.Void and the kind is fixed at 100.
		/// </summary>
		public AptConstructorInvocationExpressionImpl(AptSourceAccessor sourceAccessor, Object ast, bool isSuper, AptMethodReference constructor, AptExpression[] arguments) : base(sourceAccessor, 100, ast, AptTypeImpl.Void, null, constructor, arguments)
		{
			this.isSuper = isSuper;
		}
	}
}
