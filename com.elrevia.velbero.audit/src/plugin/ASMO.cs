/*
 * Reports a static variable or method reached through a qualifier that does not resolve to a
 * class. Variables get AuditASMO.1 and every other declaration gets AuditASMO.2. When message
 * returns non-null, an autofix is attached that rewrites the access to go through a static base.
 */
using System;
using com.elrevia.velbero.core.audit;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core.misc.audit;

namespace com.elrevia.velbero.audit.plugin
{
	public class ASMO : com.elrevia.velbero.audit.impl.AuditRuleImpl {

		public ASMO() : base(2) {
		}

		public override void visitAccessExpression(AptAccessExpression expr) {
			AptExpression @base = expr.getReference();
			if (@base == null)
				return;

			AptDeclaration decl = expr.getReferencedDeclaration();
			
			if (!checkAccess(decl, @base))
				return;

			IAuditMessage msg;
			if (decl is AptVariable) {
				msg = message(expr, "AuditASMO.1", new Object[] { decl });
			} else {
				msg = message(expr, "AuditASMO.2", new Object[] { decl });
			}
 
			if (msg != null) 
				RefactoringAutofixFactory.changeAccesToStaticBase(msg, getAutoFixName(msg), expr, decl);
		}
	
		/// <summary>
		/// A static member is reported when its qualifier is kind 143 or 142, or when the qualifier
		/// resolves to anything other than a class, including null. Non-static or unresolved
		/// members are never reported.
		/// </summary>
		private bool checkAccess(AptDeclaration decl, AptExpression @base) {
			if (decl != null && decl.isStatic()) {
				if (((AptObject)@base).getKind() == AptObject.THIS_EXPRESSION || ((AptObject)@base).getKind() == AptObject.SUPER_EXPRESSION)
					return true;
				
				AptDeclaration baseDecl = @base.getReferencedDeclaration();
				return !(baseDecl is AptClass);
			}
			return false;
		}
	}
} /* com.elrevia.velbero.audit.plugin */
