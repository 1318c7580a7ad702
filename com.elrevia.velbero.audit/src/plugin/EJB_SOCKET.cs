namespace com.elrevia.velbero.audit.plugin
{
  // This rule picks out sockets types used in EJB components.  
  // Since this rule checks that the sockets types aren't there, subclass this rule
  // and set the appropriate messages if you wish to change the logic of the rule
  public class EJB_SOCKET : UsageFinder{

    public EJB_SOCKET(){
      // Only ServerSocket is listed, so client java.net.Socket use is not reported by this rule.
      addDeprecatedTypes(new string[] {"java.net.ServerSocket"});
      setMessageText("AuditEJB_SOCKET.1");
    }
  
  }
}
