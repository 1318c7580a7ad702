namespace com.elrevia.velbero.audit.plugin
{
  // This rule picks out security objects used in EJB components.  
  // Since this rule checks that the security objects aren't there, subclass this rule
  // and set the appropriate messages if you wish to change the logic of the rule
  public class EJB_SECOBJ : UsageFinder{

    public EJB_SECOBJ(){
      // These named types are reported wherever they are used.
      addDeprecatedTypes(new string[] 
        {"java.security.Policy", 
         "java.security.Security", 
         "java.security.Provider",
         "java.security.Signer",
         "java.security.Identity",
         "java.security.Principal",
         "java.security.KeyStore"});

      // Listing the package covers every certificate type in it without naming each one.
      addDeprecatedPackages(new string[] 
        {"java.security.cert"});

      setMessageText("AuditEJB_SECOBJ.1");
    }
  }
}
