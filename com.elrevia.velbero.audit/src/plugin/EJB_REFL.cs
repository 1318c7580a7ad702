namespace com.elrevia.velbero.audit.plugin
{
  // This rule picks out anything but static usage of the reflection packages
  // Since this rule checks that static usage isn't there, subclass this rule
  // and set the appropriate messages if you wish to change the logic of the rule
  public class EJB_REFL : UsageFinder{
    public EJB_REFL(){
      // The whole java.lang.reflect package is listed, so any type or member from it is reported.
      addDeprecatedPackages(new string[] {"java.lang.reflect"});
      setMessageText ("AuditEJB_REFL.1");
    }
  }
}
