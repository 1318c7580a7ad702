/*
 * Reports every static object field not marked final, naming the field in the message; variables
 * for which isObjectField is false are ignored.
 */
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.apt;

namespace com.elrevia.velbero.audit.plugin
{

/**
 * @plugin-class:  audit_standalone_Elrevia_NFSF
 * @plugin-category: Editing and Programming Style
 * Non-Final Static Fields [NFSF]
 */
public class NFSF : AuditRuleImpl{
   public NFSF()
      : base(4)
   {
   }
   public override void visitVariable(AptVariable field)
   {
      if (field.isObjectField() 
          && field.isStatic() 
          && !field.isFinal())
            message(field, "AuditNFSF.1", new object[]{field});
   }
}

}
