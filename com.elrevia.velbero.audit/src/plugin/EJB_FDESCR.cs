namespace com.elrevia.velbero.audit.plugin
{
  /** Rule to find references to descriptors in EJB */
  public class EJB_FDESCR : UsageFinder {

    public EJB_FDESCR() {
      // Any use of java.io.FileDescriptor inside a bean is reported.
      addDeprecatedTypes(new string[] { "java.io.FileDescriptor" });
      setMessageText("AuditEJB_FDESCR.1");
    }
  }
}
