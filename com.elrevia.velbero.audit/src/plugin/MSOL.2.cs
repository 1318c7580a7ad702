/*
 * Reports a statement that starts on the same line as the previously visited statement.
 * lastStatement holds the last statement seen across visits and never takes a kind 17 statement.
 * check skips the first statement, kind 17 statements, and a statement under a kind 10 parent
 * unless it is that loop's body.
 */
using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core.plugin.audit;

namespace com.elrevia.velbero.audit.plugin
{

	public class MSOL : AuditRule
	{
		/// <summary>
		/// The previous statement that we visited
		/// </summary>
		private AptStatement lastStatement;
		
		public MSOL()
			: base(5)
		{
		}
		
		public override void  visitStatement(AptStatement stmt)
		{
			if (check(stmt) && ((AptObject) lastStatement).getPosition().getStartLine() == ((AptObject) stmt).getPosition().getStartLine())
				message(stmt, "AuditMSOL.1", null);
			if (((AptObject) stmt).getKind() != 17)
				lastStatement = stmt;
		}
		
		private bool check(AptStatement stmt)
		{
			if (lastStatement == null)
				return false;
			else if (((AptObject) stmt).getKind() == 17)
				return false;
			else if (((AptObject) ((AptObject) stmt).getParent()).getKind() == 10)
			{
				if ((System.Object) stmt == (System.Object) ((AptLoopStatement) ((AptObject) stmt).getParent()).getBody())
					return true;
				else
					return false;
			}
			return true;
		}
	} // Audit - MSOL
}
