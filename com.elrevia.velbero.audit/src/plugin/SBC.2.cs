/*
 * Reports questionable branch statements around switches and loops. visitSwitchStatement flags a
 * switch lying directly in a loop, apart from enclosing blocks, when some groups end in a kind 12
 * branch to the switch and others end in a kind 25 branch to that loop. visitBranchStatement flags
 * labelled branches whose target is reached on the way up to the nearest loop. It also flags
 * unlabelled kind 12 branches that leave a switch group inside a loop before the group's last
 * statement. Both rely on last to find a group's final statement.
 */
using com.ms.vjsharp;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.@internal.core.plugin.audit;


namespace com.elrevia.velbero.audit.plugin
{
	public class SBC : AuditRule
	{
		public SBC() : base(1)
		{
		}

		/// <summary>
		/// Unwraps groups made of a single block; for example, { { a; b; } } yields b. An empty
		/// group or block gives null.
		/// </summary>
		private AptStatement last(AptSwitchGroup group)
		{
			AptStatement[] stmt = group.getStatements();
			while (stmt.Length == 1)
			{
				if (!(stmt[0] is AptCompoundStatement))
				{
					break;
				}
				stmt = ((AptCompoundStatement)stmt[0]).getStatements();
			}
			if (stmt.Length > 0)
			{
				return stmt[stmt.Length - 1];
			}
			return null;
		}

		public override void visitSwitchStatement(AptSwitchStatement stmt)
		{
			AptObject parent = stmt.getParent();
			while (parent is AptCompoundStatement)
			{
				parent = parent.getParent();
			}
			if (parent is AptLoopStatement)
			{
				AptSwitchGroup[] groups = stmt.getBody();
				int breaks = 0;
				int continues = 0;
				for (int i = 0; i < groups.Length; i++)
				{
					AptStatement @base = last(groups[i]);
					if (@base is AptBranchStatement)
					{
						AptStatement target = ((AptBranchStatement)@base).getTarget();
						switch (@base.getKind())
						{
							case 12:
							{
								if (target == stmt)
								{
									breaks++;
								}
								break;
							}
							case 25:
							{
								if (target == parent)
								{
									continues++;
								}
								break;
							}
						}
					}
				}
				if (breaks > 0 && continues > 0)
				{
					message(stmt, "AuditSBC.3", null);
				}
			}
		}

		public override void visitBranchStatement(AptBranchStatement stmt)
		{
			AptObject parent = stmt;
			AptLabel label = stmt.getLabel();
			AptStatement target = stmt.getTarget();
			switch (stmt.getKind())
			{
				case 12:
				{
					AptSwitchGroup group = null;
					while ((parent = parent.getParent()) != null)
					{
						if (label != null && parent == target)
						{
							message(stmt, "AuditSBC.2", null);
							break;
						}
						if (parent is AptSwitchGroup)
						{
							if (group == null)
							{
								group = (AptSwitchGroup)parent;
							}
						}
						else
						{
							if (parent is AptLoopStatement)
							{
								// Only the innermost switch group counts, and a branch that is its
								// group's last statement is accepted.
								if (group != null && label == null && last(group) != stmt)
								{
									message(stmt, "AuditSBC.1", null);
								}
								break;
							}
						}
					}
					break;
				}
				case 25:
				{
					while ((parent = parent.getParent()) != null)
					{
						if (parent is AptLoopStatement)
						{
							if (label != null && parent == target)
							{
								message(stmt, "AuditSBC.2", null);
							}
							break;
						}
					}
					break;
				}
			}
		}
	}
}
