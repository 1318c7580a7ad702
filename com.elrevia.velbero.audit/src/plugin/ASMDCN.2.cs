/*
 * Reports a static member accessed through a reference that resolves to a class other than the
 * member's declaring class. For each such message, it builds an auto-fix that removes the
 * reference text and inserts the name of the declaring class.
 */
using System;
using com.ms.vjsharp.cor;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core.plugin.audit;
using com.elrevia.velbero.@internal.core.plugin.audit;
namespace com.elrevia.velbero.audit.plugin
{
	
	public class ASMDCN:AuditRule
	{
		public ASMDCN():base(2)
		{
			
		}
		
		public override void visitVariableAccessExpression(AptVariableAccessExpression expr)
		{
			AptExpression reference = expr.getReference();
			if (reference != null)
			{
				AptDeclaration referencedDeclaration = expr.getReferencedDeclaration();
				if (isAccessedThroughOtherClass(referencedDeclaration, reference))
				{
					IAuditMessage msg = message(expr, "AuditASMDCN.1", new System.Object[]{referencedDeclaration});
					// The fix is built only when message() returned a message.
					if (msg != null)
					{
						ESAutoFix fix = new ESAutoFix(msg, AuditRule.getAutoFixName(msg));
						fix.remove(reference.getPosition());
						fix.insert(referencedDeclaration.getDeclaringClass().getName());
					}
				}
			}
		}
		
		private bool isAccessedThroughOtherClass(AptDeclaration decl, AptExpression reference)
		{
			if (decl != null && decl.isStatic())
			{
				// References of kind 78 or 77 are never reported; otherwise the member must be
				// static, and the reference must resolve to a class declaration.
				if (reference.getKind() == 78 || reference.getKind() == 77)
					return false;
				AptDeclaration refDecl = reference.getReferencedDeclaration();
				if (refDecl != null && (refDecl is AptClass))
				{
					return (System.Object) decl.getDeclaringClass() != (System.Object) refDecl;
				}
			}
			return false;
		}
	}
}
