/*
 * Configures the inherited UsageFinder with the System.in field, the java.awt and javax.swing
 * packages, and the message key AuditEJB_IO.1.
 */
using com.elrevia.velbero.audit.impl;

namespace com.elrevia.velbero.audit.plugin
{
  public class EJB_IO : UsageFinder {

      public EJB_IO() {
          addDeprecatedFields(new string[]{"java.lang.System.in"});
          addDeprecatedPackages(new string[]{"java.awt",
                                             "javax.swing"
          });

          setMessageText("AuditEJB_IO.1");
      }
  }
}
