/*
 * Reports, in each block, the first variable declaration statement that follows a statement that
 * is not one; later misplaced declarations in the same block are not reported.
 */
using com.elrevia.velbero;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core.plugin;
using com.elrevia.velbero.core.plugin.audit;
using com.elrevia.velbero.@internal.core.plugin.audit;
using com.ms.vjsharp;

namespace com.elrevia.velbero.audit.plugin
{
	public class PDBB:com.elrevia.velbero.audit.plugin.AuditRule
	{
		public PDBB():base(1)
		{
		}
		
		/// <summary> Visits a compound statement.
		/// Overrides visitCompoundStatement  in class AuditRule
		/// </summary>
		/// <param name="block">The statement to visit.</param>
		public override void  visitCompoundStatement(AptCompoundStatement block)
		{
			bool hasNonDeclarationStatement = false;
			AptStatement[] list = block.getStatements();
			for (int i = 0; i < list.Length; i++)
			{
				// Example: for x = 1; int y; int z; the statement x = 1 sets the flag, and only
				// int y is reported, because of the break.
				if (!isDeclaration(list[i]))
					hasNonDeclarationStatement = true;
				else if (hasNonDeclarationStatement)
				{
					message(list[i], "AuditPDBB.1", null);
					break;
				}
			}
		} //visitCompoundStatement
		
		
		private bool isDeclaration(AptStatement statement)
		{
			// A kind 20 statement counts as a declaration only when at least one of its
			// declarations is an AptVariable; otherwise it sets the flag like any other statement.
			if (statement.getKind() != 20)
				return false;
			
			AptDeclaration[] dl = ((AptDeclarationStatement) statement).getDeclarations();
			for (int i = 0; i < dl.Length; i++)
				if (dl[i] is AptVariable)
					return true;
			
			return false;
		}
	} //class PDBB
	
} //namespace
