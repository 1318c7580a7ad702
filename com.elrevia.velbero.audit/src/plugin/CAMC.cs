/*
 * Reports a constructor that calls an abstract method with no target or on the current object,
 * when that method is declared by the same class as the constructor. The method is passed as the
 * message argument.
 */
using System;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;
namespace com.elrevia.velbero.audit.plugin
{
/// <summary> This rule detects abstract method calls in constructors. Calling an abstract method in a constructor
/// may lead to unexpected results.
/// </summary>
/// <seealso cref="AuditRule">
/// </seealso>
	public class CAMC : AuditRuleImpl
	{
		/// <summary> Default constructor.</summary>
		public CAMC() : base(2)
		{
		}
		
		public override void  visitMethodCallExpression(AptMethodCallExpression call)
		{
			if (call.getTarget() == null || call.getTarget() is AptSelfExpression)
			{
				AptMethod m1 = call.getDeclaringMethod();
				
				if (m1 != null && m1.isConstructor())
				{
					AptMethod m2 = call.getMethod();
					
					// The declaring classes are compared by reference, so an abstract method
					// declared by a different class is not reported.
					if (m2 != null && m2.isAbstract() && (System.Object) m2.getDeclaringClass() == (System.Object) m1.getDeclaringClass())
					{
						this.message(call, "AuditCAMC.1", new System.Object[]{m2});
					}
				}
			}
		}
	}
}
