/*
 * Audits home interfaces for javax.ejb.EJBHome or javax.ejb.EJBLocalHome. A remote home must
 * declare RemoteException on every method, and a local home must declare it on none. Create
 * methods must also declare CreateException and return the matching object type, and find methods
 * must declare FinderException. The home kind is chosen by comparing requiredType by reference
 * with the two fields that getRequiredClasses assigns, so that call has to come before
 * checkProviderClass.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core;

namespace com.elrevia.velbero.audit.plugin
{
  /** Rule to verify Home classes in EJB */
  public class EJB_HOME : RequiresFinder {

    /// <summary>
    /// jxEJBHOME and jxEJBLOCALHOME are set in getRequiredClasses, the rest in setParameters.
    /// </summary>
    private AptClass jxEJBOBJECT, jxEJBLOCALOBJECT, jxCREATEEXCEPTION,
      jxREMEXCEPTION, jxFINDEREXCEPTION, jxEJBLOCALHOME, jxEJBHOME;

    /** Check the provider class
     *
     * @param type the class
     * @param requiredType the required home class (remote or local)
     */
    public override void checkProviderClass(AptClass type, AptClass requiredType) {
      AptMethod[] methods = type.getMethods();
      for (int i = 0; i < methods.Length; i++) {
        AptMethod method = methods[i];

        // A requiredType matching neither home skips these checks and the return-type checks,
        // leaving only the create and find exception checks.
        if (requiredType == jxEJBLOCALHOME && checkThrowsException(methods[i], jxREMEXCEPTION)) {
          message(methods[i], "AuditEJB_HOME.6", new object[]{type, methods[i]});
        }
        if (requiredType == jxEJBHOME && !checkThrowsException(method, jxREMEXCEPTION)) {
          message(method, "AuditEJB_HOME.5", new object[]{method});
        }

        // Check create method

        if (matchMethod(method, "create")) { // 13.5.3.6
          if (requiredType == jxEJBHOME && !checkRequiredClass(method.getReturnType().getReferencedClass(), jxEJBOBJECT)) {
            message(method, "AuditEJB_HOME.1", new object[]{type, method});
          }
          if (!checkThrowsException(method, jxCREATEEXCEPTION)) {
            message(method, "AuditEJB_HOME.2", new object[]{method});
          }
          if (requiredType == jxEJBLOCALHOME && !checkRequiredClass(method.getReturnType().getReferencedClass(), jxEJBLOCALOBJECT)) { 
            message(method, "AuditEJB_HOME.4", new object[]{type, method});         
          }

          // Check find method

        } else if (matchMethod(method, "find")) { // 13.5.3.8
          if (!checkThrowsException(method, jxFINDEREXCEPTION)) {
            message(method, "AuditEJB_HOME.3", new object[]{method});
          }
        }
      }
    }

    public override AptClass[] getRequiredClasses() {
      // The assignments inside the array initializer store the returned classes, which
      // checkProviderClass later compares against.
      return new AptClass[]{jxEJBHOME = getModel().findClass("javax.ejb.EJBHome"), jxEJBLOCALHOME = getModel().findClass("javax.ejb.EJBLocalHome")};
    }

    public override void setParameters(IParameterRegistry registry) {
      jxEJBOBJECT = getModel().findClass("javax.ejb.EJBObject");
      jxEJBLOCALOBJECT = getModel().findClass("javax.ejb.EJBLocalObject");
      jxCREATEEXCEPTION = getModel().findClass("javax.ejb.CreateException");
      jxREMEXCEPTION = getModel().findClass("java.rmi.RemoteException");
      jxFINDEREXCEPTION = getModel().findClass("javax.ejb.FinderException");
      base.setParameters(registry);
    }
  }
}
