/*
 * Reports a method call that repeats an equal call within the same top-level expression, provided
 * the operands have no side effects. Calls are remembered in invocations, which is cleared
 * whenever a visited expression has a parent that is not an expression, so matches never span
 * statements.
 */
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.core.audit;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core.misc.audit;
using java.util;
using com.elrevia.velbero.core;

namespace com.elrevia.velbero.audit.plugin {
	/// <summary>Audits code for <code>SRVLV</code>: <em>Select repeated virtual/logical function invocation</em>.
	/// <p>
	/// The fact that a repeated virtual/logical function call is repeated means that
	/// it returns the same value every time.  Since it didn't use anything (such as
	/// an argument) that could determine the return value at method dispatch time,
	/// calling the method the second time probably came too late to take advantage
	/// of a benefit.</p>
	/// </summary> */
	public class SRVLV:AuditRuleImpl {
		
		private HashMap invocations;
		
		public SRVLV():base(2) {
			invocations = new HashMap();
		}
		
		private static bool isGetter(AptDeclaration method) {
			return true;
		}
		
		public override void  visitExpression(AptExpression expr) {
			if (!(((AptObject) expr).getParent() is AptExpression)) {
				invocations.clear();
			}
			if (expr is AptMethodCallExpression) {
				
				AptExpression[] operands = expr.getOperands();
				for (int i = 0; i < operands.Length; i++) {
					if (operands[i].hasSideEffect()) {
						return ;
					}
				}
				AptDeclaration decl = expr.getReferencedDeclaration();
				if (decl != null && isGetter(decl)) {
					// Lookup relies on the call expression's own equality. The first call stores
					// itself. The second finds it, reports the earlier call and replaces the value
					// with the declaration. A third equal call then stores itself again, and a
					// fourth reports the third.
					AptObject obj = (AptObject) invocations.get(expr);
					if (obj is AptMethodCallExpression) {
						message(obj, "AuditSRVLV.1", null);
						invocations.put(expr, decl);
					}
					else {
						invocations.put(expr, expr);
					}
				}
			}
		}
	}
}
