namespace com.elrevia.velbero.audit.plugin
{
  // This rule picks out calls to methods that would set socketfactories
  // used in EJB components.  
  // Since this rule checks that the methods and types aren't there, subclass this rule
  // and set the appropriate messages if you wish to change the logic of the rule
  public class EJB_SFACT : UsageFinder{
  
    public EJB_SFACT(){
      // The factory interfaces and SocketImpl are listed as types, so implementing or referencing
      // them is reported, not only calling the setters below.
      addDeprecatedTypes(new string[] {"java.rmi.server.RMIClientSocketFactory",
                                       "java.rmi.server.RMIServerSocketFactory",
                                       "java.net.DatagramSocketImplFactory",
                                       "java.net.SocketImplFactory",
                                       "java.rmi.server.RMISocketFactory",
                                       "java.net.SocketImpl"});

      // Both setters are matched by their exact parameter type, SocketImplFactory.
      addDeprecatedMethods(new string[] 
        {"java.net.ServerSocket.setSocketFactory(java.net.SocketImplFactory)",
         "java.net.Socket.setSocketImplFactory(java.net.SocketImplFactory)"});

      setMessageText("AuditEJB_SFACT.1");
    }
  }
}
