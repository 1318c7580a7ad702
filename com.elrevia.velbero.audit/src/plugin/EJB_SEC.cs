namespace com.elrevia.velbero.audit.plugin
{
  // This rule picks out deprecated methods the java.security package
  // that are not recommended for EJB components.
  // Since this rule checks that those methods aren't there, subclass this rule
  // and set the appropriate messages if you wish to change the logic of the rule
  public class EJB_SEC : UsageFinder{

    public EJB_SEC(){
      // Only these exact signatures are flagged. The Policy type itself is listed separately in
      // EJB_SECOBJ.
      addDeprecatedMethods(new string[] 
        {"java.security.CodeSource.getCertificates()",
         "java.security.Policy.getPermissions(java.security.CodeSource)"});
      setMessageText ("AuditEJB_SEC.1");
    }
  }
}
