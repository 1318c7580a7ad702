/*
 * Reports a method call made through a cast to a class when the called method comes from an
 * interface or overrides an abstract method. The message proposes the declaring type as the cast
 * target instead. visitMethodCallExpression checks the overridden methods first and the method's
 * own declaring class last. addMessage emits the message and the replaceCast autofix.
 */
using System;

namespace com.elrevia.velbero.audit.plugin
{
	
	using AptCastExpression = com.elrevia.velbero.apt.AptCastExpression;
	using AptClass = com.elrevia.velbero.apt.AptClass;
	using AptExpression = com.elrevia.velbero.apt.AptExpression;
	using AptMethod = com.elrevia.velbero.apt.AptMethod;
	using AptMethodCallExpression = com.elrevia.velbero.apt.AptMethodCallExpression;
	using IAuditMessage = com.elrevia.velbero.core.audit.IAuditMessage;
	using RefactoringAutofixFactory = com.elrevia.velbero.core.misc.audit.RefactoringAutofixFactory;
	using AuditRuleImpl = com.elrevia.velbero.audit.impl.AuditRuleImpl;

	
	public class UIII : AuditRuleImpl
	{
		public UIII():base(2)
		{
		}
		public override void  visitMethodCallExpression(AptMethodCallExpression call)
		{
			UIII uIII = this;
			
			AptExpression targetExpr = call.getTarget();
			if (!(targetExpr is AptCastExpression))
				return ;
			AptClass target = targetExpr.getType().getReferencedClass();
			AptMethod m = call.getMethod();
			
			// Casts to an interface, calls with no resolved method and casts with no resolved
			// class are left alone.
			if (m == null || target == null || target.isInterface())
				return ;
			AptMethod[] overridden = m.getOverridden();
			// Only the first overridden method that is from an interface or is abstract is used,
			// in the order getOverridden returns them, and the method then returns without
			// checking the declaring class.
			for (int i = 0; i < overridden.Length; i++)
			{
				AptClass c = overridden[i].getDeclaringClass();
				if (c == null || (!c.isInterface() && !overridden[i].isAbstract()))
					continue;
				uIII.addMessage(c, (AptCastExpression) targetExpr);
				return ;
			}
			// If method comes from interface then:
			AptClass decl = m.getDeclaringClass();
			if (decl != null && decl.isInterface())
				uIII.addMessage(decl, (AptCastExpression) targetExpr);
		}
		private void  addMessage(AptClass declaringClass, AptCastExpression target)
		{
			UIII uIII = this;
			
			// The declaring class is both the message argument and the new cast type passed to
			// replaceCast.
			IAuditMessage msg = uIII.message(target, "AuditUIII.1", new System.Object[]{declaringClass});
			if (msg != null)
				RefactoringAutofixFactory.replaceCast(msg, getAutoFixName(msg), target, declaringClass);
		}
	}
}
