/*
 * Reports every label attached to a statement that sits directly in a switch group, naming the
 * label in the message. Only each group's own statement list is scanned, so labels on statements
 * nested deeper inside a group are not reached here.
 */
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.apt;

namespace com.elrevia.velbero.audit.plugin
{

/**
 * @plugin-class:  audit_standalone_Elrevia_NCLS
 * @plugin-category: Editing and Programming Style
 * Non Capital Letters Start on new Statement [NCLS]
 */
public class NCLS : AuditRuleImpl {

   /**
    * Constructs NonCaptalLettersStart rules
    */
   public NCLS() : base(1) {
   }

   /**
    * @see AuditRuleImpl
    */
   public override void visitSwitchStatement(com.elrevia.velbero.apt.AptSwitchStatement stmt) {
      com.elrevia.velbero.apt.AptSwitchGroup[] body = stmt.getBody();
      for (int i = 0; i < body.Length; i++) {
         com.elrevia.velbero.apt.AptSwitchGroup group = body[i];
         AptStatement[] statements = group.getStatements();
         for (int j = 0; j < statements.Length; j++) {
            AptStatement s = statements[j];
            AptLabel[] lbs = s.getLabels();
            for (int k = 0; k < lbs.Length; k++)
               message(lbs[k], "AuditNCLS.1", new object[]{lbs[k].getLabelName()});
         }
      }
   }
}

}
