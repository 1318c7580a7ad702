/*
 * Flags broad exception types by exact qualified-name match against the disallowExceptions table.
 * Throws clauses of methods are tested against only the table's first entry, while catch clause
 * parameters are tested against all of them.
 */
using System;
using com.elrevia.velbero.core.audit;
using com.elrevia.velbero.apt;

namespace com.elrevia.velbero.audit.plugin
{
	public class AUES : com.elrevia.velbero.audit.impl.AuditRuleImpl {
		/// <summary>
		/// Order matters: visitMethod checks only index 0, so moving an entry changes what throws
		/// clauses report.
		/// </summary>
		private static readonly String[] disallowExceptions = { 
			"java.lang.Error",
			"java.lang.ThreadDeath",
			"java.lang.RuntimeException",
			"java.lang.Throwable",
			"java.lang.Exception"
		};

		public AUES() : base(5) {
		}

		/// <summary>
		/// Each matching throws entry produces its own message on the method.
		/// </summary>
		public override void visitMethod(AptMethod method) {
			AptClass[] throwsl = method.getExceptions();

			for (int i=0; i<throwsl.Length; i++)
				if (isDisallowException(throwsl[i], 1))
					message(method, "AuditAUES.1", new Object[] { method });
		}

		public override void visitTryStatement(AptTryStatement stmt) {
			AptVariable param = null;

			foreach (AptCatchClause clause in stmt.getCatchClauses()) {
				param = clause.getParameter();
				AptClass type = param.getType().getReferencedClass();

 				// Catch parameters whose type does not resolve to a class are skipped.
 				if (type != null && isDisallowException(type, disallowExceptions.Length))
					message(param, "AuditAUES.2", new Object[] { type.getQualifiedName() });
			}
		}

		/// <summary>
		/// Tests only the first id entries of the table, and matching is exact, so a subclass of a
		/// listed type never matches.
		/// </summary>
		private bool isDisallowException(AptClass type, int id) {
			for (int i=0; i<id; i++)
				if (type.getQualifiedName().Equals(disallowExceptions[i]))
					return true;

			return false;
		}
	}
} /* com.elrevia.velbero.audit.plugin */
