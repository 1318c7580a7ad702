/*
 * Configures the inherited UsageFinder with java.io.FileDescriptor and the message key
 * AuditEJB_FDESCR.1.
 */
using com.elrevia.velbero.audit.impl;

namespace com.elrevia.velbero.audit.plugin
{
  public class EJB_FDESCR : UsageFinder {

      public EJB_FDESCR() {
          addDeprecatedTypes(new string[]{"java.io.FileDescriptor"});

          setMessageText("AuditEJB_FDESCR.1");
      }
  }
}
