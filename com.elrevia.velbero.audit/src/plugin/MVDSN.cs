/*
 * Reports a declaration whose name is also found by lookup in an enclosing class or package. It
 * issues one main message, with one sub-message per clashing outer declaration. The loop climbs
 * every parent, so matches at several levels all join the same message.
 */
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.core.audit;
using com.elrevia.velbero.apt;

namespace com.elrevia.velbero.audit.plugin
{

/**
 * @plugin-class:  audit_standalone_Elrevia_MVDSN
 * @plugin-category: Cross Platform
 * Member Variable Declaration Such as Local [MVDSN]
 */
public class MVDSN : AuditRuleImpl {

   /**
    * Constructor
    */
   public MVDSN() : base(4) {
   }

   /** visitor method */
   public override void visitDeclaration(AptDeclaration decl) {
      AptObject parent = decl;
      int kind = getKind(decl);
      AptClass cls = decl.getDeclaringClass();
      string name = decl.getName();

      IAuditMessage message = null;
      while ((parent = parent.getParent()) != null) {
         AptDeclaration outerDecl = null;
         if (parent is AptClass &&
             ((outerDecl = ((AptClass) parent).findVisibleMember(name)) != null)
             ||
             parent is AptPackage &&
             ((outerDecl = ((AptPackage) parent).findMember(name)) != null)) {

            // A kind 311 declaration whose lookup finds its own declaring class is skipped.
            if (outerDecl == cls && decl.getKind() == AptObject.CONSTRUCTOR_DECLARATION)
               continue;

            // Same-kind matches pass when the kind is 306 or both share a declaring class, so decl
            // finding itself is never reported.
            if (getKind(outerDecl) != kind ||
                (kind != AptObject.FIELD_DECLARATION && cls != outerDecl.getDeclaringClass())) {
               if (message == null)
                  message = this.message(decl, "AuditMVDSN.1", null);
               this.message(message, outerDecl, "AuditMVDSN.2", new object [] {outerDecl});
            }
         }
      }
   }

   private int getKind(AptDeclaration decl) {
      int kind = decl.getKind();
      // Kinds 304 and 305 are compared as 306, so a 304 declaration matching a 306 member counts
      // as the same kind.
      if (kind == AptObject.LOCAL_VARIABLE_DECLARATION || kind == AptObject.FORMAL_PARAMETER_DECLARATION)
         return 306;
      return kind;
   }
}

}
