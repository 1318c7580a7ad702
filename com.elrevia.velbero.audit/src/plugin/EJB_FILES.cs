namespace com.elrevia.velbero.audit.plugin
{
  /** Rule to verify references to files in EJB */
  public class EJB_FILES : UsageFinder {

    public EJB_FILES() {
      // Only the listed java.io file classes are reported, not the whole package.
      addDeprecatedTypes(new string[] { "java.io.File", "java.io.FileInputStream", "java.io.FileOutputStream", "java.io.FilePermission", "java.io.FileReader", "java.io.FileWriter" });
      setMessageText("AuditEJB_FILES.1");
    }
  }
}
