/*
 * Reports explicit casts by kind: kind 144 always, kind 176 only when avoidConstCast is set, and
 * kind 177 only when avoidReinterpretCast is set; implicit casts are never reported.
 */
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.core.audit;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core.misc.audit;
using com.elrevia.velbero.core;

namespace com.elrevia.velbero.audit.plugin {
	/// <summary>Audits code for <code>UCSC</code>: <em>Use of explicit cast operators</em>.
	/// <p>
	/// Reports casts of one kind always, and constant and reinterpret casts
	/// when the matching parameter is set.</p>
	/// </summary> */
	public class UCSC:AuditRuleImpl {
		
		/// <summary>  True to avoid constant cast </summary>
		private bool avoidConstCast;
		
		/// <summary>  True to avoid reinterpret cast </summary>
		private bool avoidReinterpretCast;
		
		public UCSC():base(2) {
		}
		
		public override void  setParameters(IParameterRegistry registry) {
			// Both options default to true, so without configured parameters all three kinds are
			// reported.
			avoidConstCast = registry.getBooleanValue("const-cast", true);
			avoidReinterpretCast = registry.getBooleanValue("reinterpret-cast", true);
		}
		
		public override void  visitCastExpression(AptCastExpression expr) {
			if (expr.isImplicitCast()) {
				return ;
			}
			// The kinds are tested in order, so a cast gets at most one message.
			if (((AptObject) expr).getKind() == AptObject.CAST_EXPRESSION) {
				message(expr, "AuditUCSC.1", null);
			}
			else if (((AptObject) expr).getKind() == AptObject.CONST_CAST_EXPRESSION && avoidConstCast) {
				message(expr, "AuditUCSC.2", null);
			}
			else if (((AptObject) expr).getKind() == AptObject.REINTERPRET_CAST_EXPRESSION && avoidReinterpretCast) {
				message(expr, "AuditUCSC.3", null);
			}
		}
	}
}
