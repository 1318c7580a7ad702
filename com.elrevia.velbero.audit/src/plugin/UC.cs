/*
 * Reports explicit casts that add nothing and attaches an autofix that replaces the cast. A cast
 * qualifies in three cases. The first is when its operand already has the cast type. The second is
 * when the operand is assignable to a non-builtin cast type outside a few parent contexts. The
 * third is when the cast only serves as the receiver of a member that the operand's class already
 * inherits or implements.
 */
using System;
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.core.audit;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core.misc.audit;

namespace com.elrevia.velbero.audit.plugin {
	
	/// <summary> <code>UC</code>: <em>Avoid unnecessary casting</em>.
	/// <p>
	/// This class is an implementation of the <em>Avoid unnecessary casting</em>
	/// code inspection bundled in IntelliJ IDEA.</p>
	/// 
	/// </summary> */
	public class UC:AuditRuleImpl {
		public UC():base(2) {
		}

		private bool implementsMethod(AptClass type, AptDeclaration decl) {
			if (!(decl is AptMethod)) {
				return false;
			}
			
			// True when the type derives from the declaring class of any method that decl
			// overrides; fields and other non-method declarations give false.
			AptMethod[] overridden = ((AptMethod) decl).getOverridden();
			for (int i = 0; i < overridden.Length; i++) {
				if (type.isDerivedFrom(((AptObject) overridden[i]).getDeclaringClass())) {
					return true;
				}
			}
			
			return false;
		}

		public override void  visitCastExpression(AptCastExpression expr) {
			if (expr.isImplicitCast() || ((AptUnaryExpression) expr).getOperand() == null) {
				return ;
			}
			
			AptType castType = ((AptExpression) expr).getType();
			AptType exprType = ((AptUnaryExpression) expr).getOperand().getType();
			AptObject parent = ((AptObject) expr).getParent();
			
			if (castType.isBad() || exprType.isBad() || parent == null) {
				return ;
			}
			
			switch (parent.getKind()) {
				case AptObject.METHOD_CALL_EXPRESSION: 
				case AptObject.CONSTRUCTOR_INVOCATION_EXPRESSION: 
				case AptObject.OBJECT_CREATION_EXPRESSION: 
					// Under parents of kind 137, 100 or 138, the cast is considered only when both
					// types are the same object; otherwise it is left alone.
					if (castType != exprType) {
						return ;
					}
					break;
				}

			if (isEqualsCast(exprType, castType)
			    || (
			    	exprType.isAssignableTo(castType) && !isBuiltinType(castType) 
			    		&& (parent.getKind() != AptObject.CONDITIONAL_EXPRESSION 
					    		&& parent.getKind() != AptObject.EQ_EXPRESSION 
					           	&& parent.getKind() != AptObject.NE_EXPRESSION 
					           	&& !(parent is AptMethodCallExpression))
				)) {
				createMessage(expr);
			}
			else if (parent is AptAccessExpression && ((AptAccessExpression) parent).getReference() == expr) {
				
				AptDeclaration refDecl = ((AptExpression) parent).getReferencedDeclaration();
				if (refDecl == null)
					return ;
				
				// The receiver case needs a resolved class for the operand that derives from the
				// accessed member's declaring class or implements the member through an overridden
				// method.
				if (exprType.getReferencedClass() == null || !(exprType.getReferencedClass().isDerivedFrom(((AptObject) refDecl).getDeclaringClass()) || implementsMethod(exprType.getReferencedClass(), refDecl)))
					return ;
				
				createMessage(expr);
			}
		}
		
		private bool isEqualsCast(AptType exprType, AptType castType) {
			// Unwrap the nullable container so both types compare in the same form.
			if (castType.isNullable() && !exprType.isNullable()) {
				// For example, a cast to a nullable of int applied to an int compares int with int
				// and counts as equal.
				castType = (AptType) castType.getTemplateParameters()[0];
			}
			return exprType.Equals(castType);
		}
		
		private bool isBuiltinType(AptType type) {
			return type.isBuitlinType() || type.isNullable();
		}
		
		private void  createMessage(AptCastExpression expr) {
			IAuditMessage msg = message(expr, "AuditUC.1", null);
			if (msg != null) {
				RefactoringAutofixFactory.replaceCast(msg, getAutoFixName(msg), expr, null);
			}
		}
	}
}
