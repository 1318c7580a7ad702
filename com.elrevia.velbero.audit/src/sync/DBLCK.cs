/*
 * Detects double-checked locking: an if whose then-branch is a synchronized block whose body is
 * another if with an equal condition. extractStatement unwraps a block that holds exactly one
 * statement, so braces do not hide the pattern, while any extra statement in either block prevents
 * a match. The message is attached to the outer condition.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;

namespace com.elrevia.velbero.audit.sync
{
public class DBLCK : AuditRuleImpl
{
	public DBLCK()
		: base(STATEMENT_GRP)
	{
	}

	private static AptStatement extractStatement(AptStatement body)
	{
		if (body is AptCompoundStatement)
		{
			AptStatement[] stmts = ((AptCompoundStatement)body).getStatements();
			if (stmts.Length == 1)
				return stmts[0];
		}
		return body;
	}

	public override void visitIfStatement(AptIfStatement stmt)
	{
		AptExpression cnd = stmt.getCondition();
		AptStatement body = extractStatement(stmt.getThenStatement());
		if (body is AptSynchronizedStatement)
		{
			body = extractStatement(((AptSynchronizedStatement)body).getBody());
			if (body is AptIfStatement 
				&& cnd.Equals(((AptIfStatement)body).getCondition()))
				message(cnd, "AuditDBLCK.1", null);
		}
	}
}
}
