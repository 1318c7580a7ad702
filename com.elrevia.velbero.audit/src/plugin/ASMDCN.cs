/*
 * Reports a static variable reached through a qualifier that resolves to a class other than the
 * one declaring it. It attaches an autofix that rewrites the qualifier to the declaring class. The
 * visitor only collects the access, and checkAccess decides whether to report.
 */
using System;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.core.audit;
using com.elrevia.velbero.core.misc.audit;
using com.elrevia.velbero.apt;

namespace com.elrevia.velbero.audit.plugin
{
	public class ASMDCN : com.elrevia.velbero.audit.impl.AuditRuleImpl {

		public ASMDCN() : base(2) {
		}

		public override void visitVariableAccessExpression(AptVariableAccessExpression expr) {
			AptExpression @base = ((AptAccessExpression)expr).getReference();
			if (@base == null) 
				return;

			AptDeclaration decl = ((AptAccessExpression)expr).getReferencedDeclaration();
			
			if (!checkAccess(decl, @base)) 
				return;

			// The autofix is attached only when message returns a non-null message.
			IAuditMessage msg = message(expr, "AuditASMDCN.1", new Object[] { decl });
			if (msg != null) 
				RefactoringAutofixFactory.changeStaticAccesToBase(msg, getAutoFixName(msg), @base, ((AptObject)decl).getDeclaringClass());
		}

		/// <summary>
		/// Returns true only for a static declaration whose resolved qualifier is a class different
		/// from the declaring class. Example: a static x declared in class A but written as B.x
		/// gives baseDecl B, and B != A, so it is reported. Qualifier kinds 143 and 142 never
		/// report, and for kind 154 the class is taken from the qualifier's type.
		/// </summary>
		private bool checkAccess(AptDeclaration decl, AptExpression @base) {
			if (decl == null || !decl.isStatic()) 
				return false;

			if (((AptObject)@base).getKind() == AptObject.THIS_EXPRESSION || ((AptObject)@base).getKind() == AptObject.SUPER_EXPRESSION)
				return false;

			AptDeclaration baseDecl;
			if (((AptObject)@base).getKind() == AptObject.TYPEOF_EXPRESSION)
				baseDecl = @base.getType().getReferencedDeclaration();
			else
 				baseDecl = @base.getReferencedDeclaration();
			
			return (baseDecl != null && (baseDecl is AptClass) && (((AptObject)decl).getDeclaringClass() != baseDecl));
		}
	}
} /* com.elrevia.velbero.audit.plugin */
