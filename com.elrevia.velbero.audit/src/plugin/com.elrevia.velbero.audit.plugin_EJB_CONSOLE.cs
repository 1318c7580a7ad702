/*
 * Configures the inherited UsageFinder with the System.out and System.err fields and the message
 * key AuditEJB_CONSOLE.1.
 */
using com.elrevia.velbero.audit.impl;

namespace com.elrevia.velbero.audit.plugin
{
  public class EJB_CONSOLE : UsageFinder {

      public EJB_CONSOLE() {
          addDeprecatedFields(new string[]{"java.lang.System.out",
                                           "java.lang.System.err"
          });

          setMessageText("AuditEJB_CONSOLE.1");
      }
  }
}
