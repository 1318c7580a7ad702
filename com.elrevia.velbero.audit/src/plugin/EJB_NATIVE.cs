namespace com.elrevia.velbero.audit.plugin
{
  // This rule picks out native methods that cannot be used in EJB components
  // Since this rule checks that native methods aren't there, subclass this rule
  // and set the appropriate messages if you wish to change the logic of the rule
  public class EJB_NATIVE : UsageFinder{

    public EJB_NATIVE(){
      // Both the System and Runtime forms of load and loadLibrary are listed. Each entry is a
      // fully qualified signature with parameter types.
      addDeprecatedMethods(new string[] 
          {"java.lang.System.loadLibrary(java.lang.String)", 
           "java.lang.Runtime.loadLibrary(java.lang.String)",
           "java.lang.System.load(java.lang.String)",
           "java.lang.Runtime.load(java.lang.String)"});
      setMessageText("AuditEJB_NATIVE.1");
    }
  }
}
