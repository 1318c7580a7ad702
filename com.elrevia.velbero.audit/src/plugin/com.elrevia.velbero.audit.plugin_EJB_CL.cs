/*
 * Configures the inherited UsageFinder with four Java class-loader type names and the message key
 * AuditEJB_CL.1; this constructor makes up the whole rule.
 */
using com.elrevia.velbero.audit.impl;

namespace com.elrevia.velbero.audit.plugin
{
  public class EJB_CL : UsageFinder {

      public EJB_CL() {
          addDeprecatedTypes(new string[]{"java.lang.ClassLoader",
                                          "java.security.SecureClassLoader",
                                          "java.net.URLClassLoader",
                                          "java.rmi.server.RMIClassLoader"
          });

          setMessageText("AuditEJB_CL.1");
      }
  }
}
