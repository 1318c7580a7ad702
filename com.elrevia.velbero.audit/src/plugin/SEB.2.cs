/*
 * Reports empty blocks, empty statements and switches with no groups. The three parameters, read
 * in setParameters and all on by default, allow loop bodies, parents of kind 15 and method bodies
 * to be exempted.
 */
using com.ms.vjsharp;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core;
using com.elrevia.velbero.@internal.core.plugin.audit;


namespace com.elrevia.velbero.audit.plugin
{
	public class SEB : AuditRule
	{
		private bool catch_;

		private bool loop;

		private bool mtd;

		public SEB() : base(1)
		{
		}

		public override void setParameters(IParameterRegistry registry)
		{
			catch_ = registry.getBooleanValue("catch-clauses", true);
			loop = registry.getBooleanValue("loop-bodies", true);
			mtd = registry.getBooleanValue("method-bodies", true);
		}

		public override void visitCompoundStatement(AptCompoundStatement stmt)
		{
			if (stmt.getStatements().Length == 0)
			{
				check(stmt, true);
			}
		}

		public override void visitEmptyStatement(AptEmptyStatement stmt)
		{
			check(stmt, false);
		}

		public override void visitSwitchStatement(AptSwitchStatement stmt)
		{
			// Empty switches are reported without going through check, so no parameter suppresses
			// them.
			if (stmt.getBody().Length == 0)
			{
				message(stmt, "AuditSEB.1", null);
			}
		}

		private void check(AptStatement stmt, bool isBlock)
		{
			if (stmt.getParent() is AptLoopStatement && !loop)
			{
				return;
			}
			if (stmt.getParent().getKind() == 15 && !catch_)
			{
				return;
			}
			// Under a method, only an empty block is reported. Virtual methods are skipped, as are
			// constructors that have a constructor invocation or no parameters.
			if (stmt.getParent() is AptMethod)
			{
				if (!isBlock || !mtd)
				{
					return;
				}
				AptMethod parent = (AptMethod)stmt.getParent();
				if (parent.isVirtual())
				{
					return;
				}
				if (parent.isConstructor() && (parent.getConstructorInvocation() != null ||
					parent.getParameters().Length == 0))
				{
					return;
				}
			}
			message(stmt, "AuditSEB.1", null);
		}
	}
}
