using System;

using com.elrevia.velbero.apt;
using com.elrevia.velbero.core.plugin.audit;

namespace com.elrevia.velbero.audit.plugin
{
	/// <summary>
	/// JDC-18 Checks for custom finalize() methods: should not have parameters.
	/// Final statement of a finalize() method should be super.finalize() call.
	/// </summary>
	public class IFM : AuditRule
	{
		/// <summary>
		/// The base argument selects the language scope; the inline note reads it as Java.
		/// </summary>
		public IFM() : base(4/*JAVA*/)
		{}

		public override void  visitMethod(AptMethod method)
		{
			if (method.getName().Equals("finalize"))
			{
				AptStatement[] statements = method.getBody().getStatements();

				// a finalize method should not take any parameters
				if (method.getParameters().Length > 0)
				{
					message(method, "AuditIFM.1", new System.Object[]{method});
				}
				// An empty body skips the check below and falls straight to the missing super call
				// message.
				if (statements.Length != 0)
				{
					// check if the last statement is a call to super.finalize()
					AptStatement stmt = statements[statements.Length - 1];
					if (stmt is AptExpressionStatement)
					{
						AptExpression expr = ((AptExpressionStatement) stmt).getExpression();
						if (expr is AptMethodCallExpression)
						{
							AptMethodCallExpression call = (AptMethodCallExpression) expr;
							AptMethod sameMethod = call.getMethod();
							AptExpression target = call.getTarget();
							if (target != null && target.getKind() == AptStandardKind.SUPER_EXPRESSION && sameMethod != null && sameMethod.getName().Equals("finalize"))
							{
								// A body holding only super.finalize() gets its own message on top
								// of passing the closing-call check.
								if (statements.Length == 1)
								{
									message(method, "AuditIFM.3", new System.Object[]{method});
								}

								// Returning here is what suppresses AuditIFM.2 for a correct
								// closing call.
								return ;
							}
						}
					}
				}
				message(method, "AuditIFM.2", new System.Object[]{method});
			}
		}
	}
}
