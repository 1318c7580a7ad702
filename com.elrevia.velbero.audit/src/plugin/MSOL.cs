/*
 * Reports a statement that starts on the same source line as the previous counted statement in the
 * current method.
 */
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.apt;

namespace com.elrevia.velbero.audit.plugin
{

/**
 * @plugin-class:  audit_standalone_Elrevia_MSOL
 * @plugin-category: Cross Platform
 * Method One Line [MSOL]
 */
public class MSOL : AuditRuleImpl
{
   /**
    * Creates MSOL 
    */
   public MSOL ()
      : base(5)
   {
   }

   private int prevStmtLine;

   public override void visitMethod (com.elrevia.velbero.apt.AptMethod method)
   {
      // Reset at each method so that a line from an earlier method is not compared.
      prevStmtLine = -1;
   }
   
   public override void visitStatement (AptStatement stmt)
   {
      int line = stmt.getPosition().getStartLine();
      if (check(stmt) && prevStmtLine == line)
         message(stmt, "AuditMSOL.1", null);
      // Kind 17 and pseudo statements neither trigger a report nor move the reference line;
      // statements that check rejects only because of their loop or using parent still update it.
      if (stmt.getKind() != AptObject.COMPOUND_STATEMENT && !stmt.isPseudo())
         prevStmtLine = line;
   }
   
   private bool check(AptStatement stmt)
   {
      if (stmt.getKind() == AptObject.COMPOUND_STATEMENT || stmt.isPseudo())
         return false;
      // Inside a loop or using statement only the body is checked, so other children of those
      // parents are not reported.
      if (stmt.getParent().getKind() == AptObject.FOR_STATEMENT)
         return stmt == ((com.elrevia.velbero.apt.AptLoopStatement) stmt.getParent()).getBody();
      if (stmt.getParent().getKind() == AptObject.USING_STATEMENT)
         return stmt == ((com.elrevia.velbero.apt.AptUsingStatement) stmt.getParent()).getBody();
      return true;
   }
}

}
