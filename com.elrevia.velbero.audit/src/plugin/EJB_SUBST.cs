using com.elrevia.velbero.apt;

namespace com.elrevia.velbero.audit.plugin
{
  // This rule picks out the usage of readResolve and writeReplace methods
  // Since this rule checks that usages of those methods aren't there, subclass this rule
  // and set the appropriate messages if you wish to change the logic of the rule
  public class EJB_SUBST : com.elrevia.velbero.audit.impl.AuditRuleImpl{

    private const int MethodVisit = 4;

    /// <summary>
    /// The MethodVisit value passed to the base selects method visits only.
    /// </summary>
    public EJB_SUBST() : base(MethodVisit){
    }

    public override void visitMethod(AptMethod method){
      string s = method.getSignature();
      // The signature is compared as an exact string, so an overload with parameters, such as
      // readResolve(int), is not reported.
      if (s == "readResolve()" || s == "writeReplace()")
        message (method, "AuditEJB_SUBST.1", new object[] { method });
    }
  }
}
