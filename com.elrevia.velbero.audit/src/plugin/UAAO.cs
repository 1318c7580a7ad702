/*
 * Reports an assignment of kind 103 whose right side is a binary expression that uses the assigned
 * target as one of its operands, so it could be written as a compound assignment. The target may
 * be the left operand, which allows a wider set of binary kinds, or the right operand, which
 * allows a smaller set. accessSameInstance decides whether two expressions denote the same target.
 */
using System;
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.core.audit;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core.misc.audit;

namespace com.elrevia.velbero.audit.plugin {
	
	/// <summary>  <code>UAAO</code>: <em>Use compound assignment operator</em>.
	/// <p>
	/// This class is an implementation of the <em>Use assignment operator (+=, -=, *=, /=, %=, |=, &=)</em>
	/// code inspection bundled in IntelliJ IDEA.</p>
	/// </summary> */
	public class UAAO:AuditRuleImpl {
		public UAAO():base(2) {
		}
		
		public override void  visitAssignmentExpression(AptAssignmentExpression expr) {
			if (((AptObject) expr).getKind() != AptObject.ASSIGNMENT_EXPRESSION)
				return ;
			
			if (!(((AptBinaryExpression) expr).getRightOperand() is AptBinaryExpression))
				return ;
			
			AptBinaryExpression right = (AptBinaryExpression) ((AptBinaryExpression) expr).getRightOperand();
			// Form x = x op y: any binary kind in this list qualifies, and any other kind ends the
			// check without a message.
			if (accessSameInstance(right.getLeftOperand(), ((AptBinaryExpression) expr).getLeftOperand())) {
				switch (((AptObject) right).getKind()) {
					
					case AptObject.ADD_EXPRESSION: 
					case AptObject.SUB_EXPRESSION: 
					case AptObject.MUL_EXPRESSION: 
					case AptObject.POWER_EXPRESSION: 
					case AptObject.DIV_EXPRESSION: 
					case AptObject.MOD_EXPRESSION: 
					case AptObject.SL_EXPRESSION: 
					case AptObject.SR_EXPRESSION: 
					case AptObject.BSR_EXPRESSION: 
					case AptObject.BAND_EXPRESSION: 
					case AptObject.BOR_EXPRESSION: 
					case AptObject.BXOR_EXPRESSION: 
						break;
					
					default: 
						return ;
					
				}
			}
			else if (accessSameInstance(right.getRightOperand(), ((AptBinaryExpression) expr).getLeftOperand())) {
				// Form x = y op x: only these kinds qualify, and kind 118 is dropped when the
				// assignment's type is a string.
				switch (((AptObject) right).getKind()) {
					case AptObject.ADD_EXPRESSION: 
						if (((AptExpression) expr).getType().isString())
							return ;
						break;
					
					case AptObject.MUL_EXPRESSION: 
					case AptObject.BAND_EXPRESSION: 
					case AptObject.BOR_EXPRESSION: 
					case AptObject.BXOR_EXPRESSION: 
						break;
					
					default: 
						return ;
					
				}
			}
			else 
				return ;
			
			message(expr, "AuditUAAO.1", null);
		}
		
		private bool accessSameInstance(AptExpression expr1, AptExpression expr2) {
			if (expr1 == null || expr2 == null) {
				return false;
			}
			
			// When both sides are kind 170 accesses, their references are compared instead, and a
			// missing reference on either side means no match.
			if (((AptObject) expr1).getKind() == AptObject.INDIRECT_EXPRESSION && ((AptObject) expr2).getKind() == AptObject.INDIRECT_EXPRESSION) {
				expr1 = ((AptAccessExpression) expr1).getReference();
				expr2 = ((AptAccessExpression) expr2).getReference();
				if (expr1 == null || expr2 == null) {
					return false;
				}
			}
			
			AptDeclaration expr1Decl = expr1.getReferencedDeclaration();
			AptDeclaration expr2Decl = expr2.getReferencedDeclaration();
			
			// Both expressions must resolve to the same non-null declaration. Beyond that, equal
			// expressions match, and two kind 139 accesses match when each has either no reference
			// or a self reference.
			if (expr1Decl != null && expr1Decl == expr2Decl) {
				if (expr1.Equals(expr2))
					return true;
				
				int expr1Kind = ((AptObject) expr1).getKind();
				int expr2Kind = ((AptObject) expr2).getKind();
				
				if (expr1Kind == AptObject.FIELD_ACCESS_EXPRESSION && expr1Kind == expr2Kind) {
					AptExpression expr1Ref = ((AptAccessExpression) ((AptVariableAccessExpression) expr1)).getReference();
					AptExpression expr2Ref = ((AptAccessExpression) ((AptVariableAccessExpression) expr2)).getReference();
					if ((expr1Ref == null || expr1Ref is AptSelfExpression) && (expr2Ref == null || expr2Ref is AptSelfExpression)) {
						return true;
					}
				}
			}
			
			return false;
		}
	}
}
