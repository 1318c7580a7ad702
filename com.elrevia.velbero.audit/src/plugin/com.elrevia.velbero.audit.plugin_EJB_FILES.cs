/*
 * Configures the inherited UsageFinder with six java.io file-access type names, from File to
 * FileWriter, and the message key AuditEJB_FILES.1; this constructor makes up the whole rule.
 */
using com.elrevia.velbero.audit.impl;

namespace com.elrevia.velbero.audit.plugin
{
  public class EJB_FILES : UsageFinder {

      public EJB_FILES() {
          addDeprecatedTypes(new string[]{"java.io.File",
                                          "java.io.FileInputStream",
                                          "java.io.FileOutputStream",
                                          "java.io.FilePermission",
                                          "java.io.FileReader",
                                          "java.io.FileWriter"
          });

          setMessageText("AuditEJB_FILES.1");
      }
  }
}
