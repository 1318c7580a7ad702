using com.elrevia.velbero.apt;

namespace com.elrevia.velbero.audit.plugin
{
  // An audit rule that audits the local or remote interfaces
  // corresponding to EJB components.
  // Since this rule checks whether necessary methods are defined, subclass this
  // rule, if you wish to customize which methods are required for
  // or have to adhere to the rule.  The messages output can be tailored to 
  // respond to the changed rule logic.
  public class EJB_OBJECT : RequiresFinder{

    private AptClass remoteException;
    private AptClass ejbObject;
    private AptClass ejbLocalObject;

    /// <summary>
    /// Remote interfaces (EJBObject) must declare RemoteException on every method, and local
    /// interfaces (EJBLocalObject) must not. Each method gets at most one message.
    /// </summary>
    public override void checkProviderClass (AptClass type,
                                             AptClass requiredClass){
      AptMethod[] methods = type.getMethods();
      for (int i = 0; i < methods.Length; i++){
        if (checkThrowsException(methods[i], remoteException)){
          if (requiredClass == ejbLocalObject)
            message(methods[i], "AuditEJB_OBJECT.2", new object[] { methods[i] });
        } else if (requiredClass == ejbObject)
          message(methods[i], "AuditEJB_OBJECT.1", new object[] { methods[i] });
      }
    }

    public override AptClass[] getRequiredClasses(){
      // The assignments inside the initializer store the references that checkProviderClass
      // compares against.
      return new AptClass[]{ejbLocalObject = getModel().findClass("javax.ejb.EJBLocalObject"),
                            ejbObject  = getModel().findClass("javax.ejb.EJBObject")};
    }
  
    public override void setParameters(com.elrevia.velbero.core.IParameterRegistry registry){
      // RemoteException is only compared against throws clauses, so it is resolved here and not
      // returned as a required class.
      remoteException = getModel().findClass("java.rmi.RemoteException");

      base.setParameters(registry);
    }
  }
}
