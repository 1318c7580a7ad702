/*
 * Reports a variable declaration placed after a non-declaration statement in the same block, so
 * declarations must come first.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.core;

namespace com.elrevia.velbero.audit.plugin
{
	public class PDBB:AuditRuleImpl
	{
		
		public PDBB():base(1)
		{
		}

		public override void visitCompoundStatement(AptCompoundStatement block)
		{
PDBB this_Renamed = this;
			bool found = false;
			AptStatement[] statement = block.getStatements();
			// Only the first misplaced declaration of each block is reported before returning.
			// Example: int a; f(); int b; int c; reports int b only.
			for (int i = 0; i < statement.Length; i++)
				if (!this_Renamed.declaresVariable(statement[i]))
					found = true;
				else if (found)
				{
					message(statement[i], "AuditPDBB.1", null);
					return ;
				}
		}
		
		/// <summary>
		/// Null statements and statements not of kind 20 count as non-declarations. A kind-20
		/// statement counts only if it declares at least one variable.
		/// </summary>
		private bool declaresVariable(AptStatement stmt)
		{
			if (stmt == null)
				return false;
			
			if (((AptObject) stmt).getKind() != AptObject.DECLARATION_STATEMENT)
				return false;
			
			AptDeclarationStatement d = (AptDeclarationStatement) stmt;
			
			foreach (AptDeclaration decl in d.getDeclarations())
				if (decl is AptVariable)
					return true;
			
			return false;
		}
	}
}
