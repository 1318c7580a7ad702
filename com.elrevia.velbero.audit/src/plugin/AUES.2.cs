/*
 * Reports methods that declare, or catch clauses that catch, overly general exception types by
 * comparing qualified names against EXCEPTIONS. isExceptionClass checks only the first max
 * entries, so each visitor chooses how much of the table applies.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core.plugin.audit;

namespace com.elrevia.velbero.audit.plugin {

	public class AUES : AuditRule {

		static readonly string[] EXCEPTIONS = new string[] {
			"java.lang.RuntimeException",
			"java.lang.Error",
			"java.lang.Exception",
			"java.lang.Throwable",
			"java.lang.ThreadDeath"
		};

		public AUES() : base(5) {}

		public override void visitMethod(AptMethod method) {
			AptClass[] exceptions = method.getExceptions();
			for (int i = 0; i < exceptions.Length; ++i) {
				AptClass ex = exceptions[i];
				// With max 1, only java.lang.RuntimeException is matched, so Exception or
				// Throwable in a throws clause is not reported here. Each matching entry gives its
				// own message.
				if (isExceptionClass(ex, 1)) {
					message(method, "AuditAUES.1", new object[] {method});
				}
			}
		}

		public override void visitTryStatement(AptTryStatement stmt) {
			AptCatchClause[] catchClauses = stmt.getCatchClauses();
			for (int i = 0; i < catchClauses.Length; ++i) {
				AptVariable param = catchClauses[i].getParameter();
				AptClass catchType = param.getType().getReferencedClass();
				// Catch clauses are checked against every entry in the list, including
				// ThreadDeath.
				if (catchType != null && isExceptionClass(catchType, EXCEPTIONS.Length)) {
					message(param, "AuditAUES.2", new object[] {catchType.getQualifiedName()});
				}
			}
		}

		private bool isExceptionClass(AptClass clazz, int max) {
			for (int i = 0; i < max; ++i) {
				if (clazz.getQualifiedName().Equals(EXCEPTIONS[i])) {
					return true;
				}
			}
			return false;
		}
	}
}
