namespace com.elrevia.velbero.audit.plugin
{
  /** Rule to verify references to IO classes in EJB */
  public class EJB_IO : UsageFinder {

   public EJB_IO() {
      // Reading System.in is reported, along with any use of the AWT or Swing packages.
      addDeprecatedFields(new string[] {"java.lang.System.in"});
      addDeprecatedPackages(new string[] { "java.awt", "javax.swing" });
      setMessageText("AuditEJB_IO.1");
    }
  }
}
