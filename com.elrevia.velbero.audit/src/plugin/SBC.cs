/*
 * Checks how break and continue are used in loops and switches. visitSwitchStatement examines a
 * switch whose nearest non-block ancestor is a loop. It reports the switch when some case groups
 * end in a continue aimed at the switch and others end in a break aimed at that loop.
 * visitBranchStatement walks up from each branch to report labels that name the loop found, and an
 * unlabeled continue that sits in a switch group but is not its last statement.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;

namespace com.elrevia.velbero.audit.plugin
{
	/// <summary> Rule for verifying break and continue statements
	/// 
	/// </summary>
	public class SBC:AuditRuleImpl
	{
		public SBC():base(STATEMENT_GRP)
		{
		}
		
		/// <summary>
		/// Nested single blocks are unwrapped, so case 1: { { continue; } } yields the continue; an
		/// empty group yields null.
		/// </summary>
		private AptStatement getLastSwitchGroupStatement(AptSwitchGroup group)
		{
            AptStatement[] stmts = group.getStatements();
			while (stmts.Length == 1 && stmts[0] is AptCompoundStatement)
			{
				stmts = ((AptCompoundStatement) stmts[0]).getStatements();
			}
			return (stmts.Length > 0)?stmts[stmts.Length - 1]:null;
		}
		
		public override void  visitSwitchStatement(AptSwitchStatement stmt)
		{
			AptObject obj = ((AptObject) stmt).getParent();
			while (obj is AptCompoundStatement)
			{
				obj = obj.getParent();
			}
			if (obj is AptLoopStatement)
			{
				int cont = 0;
				int brk = 0;
				AptSwitchGroup[] groups = stmt.getBody();
				for (int i = 0; i < groups.Length; i++)
				{
					AptStatement last = getLastSwitchGroupStatement(groups[i]);
					if (last is AptBranchStatement)
					{
						AptStatement target = ((AptBranchStatement) last).getTarget();
						switch (((AptObject) last).getKind())
						{
							case AptObject.CONTINUE_STATEMENT: 
								if (target == stmt)
									cont++;
								break;
							
							case AptObject.BREAK_STATEMENT: 
								if (target == obj)
									brk++;
								break;
						}
					}
				}
				if (cont > 0 && brk > 0)
				{
					message(stmt, "AuditSBC.3", (object[]) null);
				}
			}
		}
		
		public override void  visitBranchStatement(AptBranchStatement stmt)
		{
			AptObject obj = stmt;
			AptLabel label = stmt.getLabel();
			AptStatement target = stmt.getTarget();
			switch (((AptObject) stmt).getKind())
			{
				case AptObject.CONTINUE_STATEMENT: 
					AptSwitchGroup switchGroup = null;
					// The first switch group met on the way up is the innermost one, and later
					// groups never replace it.
					while ((obj = obj.getParent()) != null)
					{
						if (label != null && obj == target)
						{
							message(stmt, "AuditSBC.2", (object[]) null);
							break;
						}
						else if (obj is AptSwitchGroup)
						{
							if (switchGroup == null)
								switchGroup = (AptSwitchGroup) obj;
						}
						else if (obj is AptLoopStatement)
						{
							if (switchGroup != null && label == null && getLastSwitchGroupStatement(switchGroup) != stmt)
							{
								message(stmt, "AuditSBC.1", (object[]) null);
							}
							// The walk ends at the nearest loop, so a labeled continue aimed at an
							// outer loop raises nothing.
							break;
						}
					}
					break;
				
				// break statement
				case AptObject.BREAK_STATEMENT: 

					while ((obj = obj.getParent()) != null)
					{
						if (obj is AptLoopStatement)
						{
							// A labeled break is reported only when its label names the innermost
							// enclosing loop.
							if (label != null && obj == target)
							{
								message(stmt, "AuditSBC.2", (object[]) null);
                            }
							break;
						}
					}
					break;
			}
		}
	}
}
