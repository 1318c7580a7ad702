/*
 * Reports each non-constructor method whose name equals, case-sensitively, the name of its
 * declaring class, naming the method in the message.
 */
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.apt;

namespace com.elrevia.velbero.audit.plugin
{

/**
 * @plugin-class:  audit_standalone_Elrevia_MSNC
 * @plugin-category: Cross Platform
 * Method Similar to constructor Name [MSNC]
 */

public class MSNC : AuditRuleImpl
{
   public MSNC ()
      : base(4)
   {
   }

   public override void visitMethod (AptMethod method)
   {
      AptClass cls = method.getDeclaringClass();
      // Methods without a declaring class are not checked.
      if (cls == null)	
         return;
      string cName = cls.getName();
      string mName = method.getName();
      if (!method.isConstructor()
          && mName.Equals(cName))
      {
	      message(method, "AuditMSNC.1", new object [] {method});
      }
   }
}

}
