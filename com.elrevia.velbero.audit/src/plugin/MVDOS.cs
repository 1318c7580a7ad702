/*
 * Reports local declaration statements and class fields that declare more than one variable in a
 * single declaration.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;

namespace com.elrevia.velbero.audit.plugin
{

/**
 * @plugin-class:  audit_standalone_Elrevia_MVDOS
 * @plugin-category: no-shown
 * Multiple Variable Declaration on One Statement [MVDOS]
 */
public class MVDOS : AuditRuleImpl {

   /**
    * Constructor
    */
   public MVDOS() : base(5) {
   }

   /** visitor method */
   public override void visitStatement(AptStatement stmt) {
      if (stmt.getKind() == AptObject.DECLARATION_STATEMENT) {
         AptObject parent = stmt.getParent();
         // A declaration statement directly under a kind 10 parent is never reported, whatever its
         // count.
         if (parent != null && parent.getKind() == AptObject.FOR_STATEMENT)
            return; // looks like C++ that allowed multiple declarations in "for" loop
         AptDeclaration[] decls = ((AptDeclarationStatement) stmt).getDeclarations();
         // A null or single-entry declaration list passes.
         if (decls != null && decls.Length > 1)
            message(stmt, "AuditMVDOS.1", null);
      }
   }

   /** visitor method */
   public override void visitClass(AptClass cls) {
      AptVariable[] fields = cls.getAllFields();
      for (int i = 0; i < fields.Length; i++) {
         AptVariable v = fields[i];
         // Each field of a shared declaration is reported separately, so int a, b; yields two
         // messages.
         if (!v.isSingleDeclaration())
            message(v, "AuditMVDOS.1", null);
      }
   }
}

}
