using System;
using AptClass=com.elrevia.velbero.apt.AptClass;
using AptDeclaration=com.elrevia.velbero.apt.AptDeclaration;
using AptMethod=com.elrevia.velbero.apt.AptMethod;
using AptExpression=com.elrevia.velbero.apt.AptExpression;
using AptMethodCallExpression=com.elrevia.velbero.apt.AptMethodCallExpression;
using AptCastExpression=com.elrevia.velbero.apt.AptCastExpression;
using IAuditMessage=com.elrevia.velbero.core.plugin.audit.IAuditMessage;
using ESAutoFix=com.elrevia.velbero.@internal.core.plugin.audit.ESAutoFix;

namespace com.elrevia.velbero.audit.plugin
{
	/// <summary> 
	/// Method call via interface instance instead of direct object instance. 
	/// An audit rule for casting an object before invoking a method.
	/// </summary>
	public class UIII:AuditRule
	{
		public UIII():base(EXPRESSION)
		{
			//not much needed here
		}
		
        /// <summary> 
        /// This method is called when a method call expression with a target
        /// that is an instance of AptCastExpression is found.
        /// </summary>
        /// <param name="call">Parsed code of the method call expression</param>
		public override void visitMethodCallExpression(AptMethodCallExpression call)
		{
			AptExpression expr = call.getTarget();

			// Only a target that is itself a cast, as in ((Impl)x).m(), is examined.
			if ((expr is AptCastExpression))
			{
				AptClass clas = expr.getType().getReferencedClass();
				AptMethod method = call.getMethod();
			
				//check this method's overidden methods to see if any are interfaces
				if (method != null && clas != null)
				{
					// The first overridden method that an interface declares decides the result;
					// the loop returns after reporting it, so at most one message is made for each
					// call.
					AptMethod[] methods = (AptMethod[])method.getOverridden();
					for (int i = 0; i < methods.Length; i++)
					{
						AptClass declaringClass = methods[i].getDeclaringClass();
                    
						if (declaringClass != null && declaringClass.isInterface())
						{
							IAuditMessage msg = message(expr, "AuditUIII.1", new Object[]{declaringClass});
							if (msg != null)
							{
								ESAutoFix fix = new ESAutoFix(msg, AuditRule.getAutoFixName(msg));
								// The fix rewrites the cast prefix to a cast to the interface, and
								// that interface is named by its simple name.
								fix.remove(expr.getPosition().getStartOffset(), ((AptCastExpression) expr).getOperand().getPosition().getStartOffset());
								fix.insert("(" + declaringClass.getName() + ")");
							}
							return ;
						}
					}
				}
			}		
		}
	}
}
