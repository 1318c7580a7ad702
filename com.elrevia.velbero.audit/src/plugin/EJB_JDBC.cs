using com.elrevia.velbero.apt;

namespace com.elrevia.velbero.audit.plugin
{
  /** Rule to verify JDBC references in EJB Session Bean */
  public class EJB_JDBC : UsageFinder {

    public EJB_JDBC() {
      // Only the listed java.sql types are reported, while everything in javax.sql is reported.
      addDeprecatedTypes(new string[] {"java.sql.CallableStatement", "java.sql.Connection", "java.sql.DataTruncation",  "java.sql.Driver", "java.sql.DriverManager",  "java.sql.DriverPropertyInfo", "java.sql.PreparedStatement", "java.sql.ResultSet", "java.sql.SQLException", "java.sql.SQLWarning", "java.sql.Statement",  "java.sql.Types"});
      addDeprecatedPackages(new string[] {"javax.sql" });
      setMessageText("AuditEJB_JDBC.1");
    }

    /** Verify this is a session bean
     *
     * @param type the type to check
     */
    public override AptClass getEJBRole(AptClass type) {
      AptClass result = base.getEJBRole(type);
      // The rule is limited to session beans. For any other role, null is returned so this rule
      // skips the class.
      return (result != null && result.getQualifiedName() == "javax.ejb.SessionBean") ? result : null;
    }
  }
}
