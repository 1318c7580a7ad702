/*
 * Checks classes supplied for the EJBHome or EJBLocalHome requirement. Each method is tested for
 * RemoteException according to which of the two it satisfies. Create methods must declare
 * CreateException and return an EJBObject or EJBLocalObject type, and find methods must declare
 * FinderException. Five model classes are looked up lazily on the first check, while the two home
 * types are stored by getRequiredClasses and compared by reference against requiredType.
 */
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.apt;

namespace com.elrevia.velbero.audit.plugin
{
  public class EJB_HOME : RequiresFinder {

      private AptClass ejbObjectType;
      private AptClass ejbLocalObjectType;
      private AptClass ejbCreateExceptionType;
      private AptClass rmiExceptionType;
      private AptClass ejbFindExceptionType;
      private AptClass localHomeType;
      private AptClass remoteHomeType;
      private bool initialized;

      public override void checkProviderClass(AptClass type, AptClass requiredType) {
          if (!initialized) {
              AptModel aptModel = getModel();
              ejbObjectType = aptModel.findClass("javax.ejb.EJBObject");
              ejbLocalObjectType = aptModel.findClass("javax.ejb.EJBLocalObject");
              ejbCreateExceptionType = aptModel.findClass("javax.ejb.CreateException");
              rmiExceptionType = aptModel.findClass("java.rmi.RemoteException");
              ejbFindExceptionType = aptModel.findClass("javax.ejb.FinderException");
              initialized = true;
          }

          AptMethod[] methods = type.getMethods();
          for (int i = 0; i < methods.Length; i++) {
              AptMethod method = methods[i];
              // localHomeType and remoteHomeType are assigned only in getRequiredClasses, so that
              // method must run before this one. Until it does, both fields are null and these
              // comparisons fail for any non-null requiredType.
              if ((requiredType == localHomeType) && checkThrowsException(methods[i], rmiExceptionType)) {
                  // EJB 2.0 14.4.3
                  message(methods[i], "AuditEJB_HOME.6", new object[]{type, methods[i]});
              }
              if ((requiredType == remoteHomeType) && !checkThrowsException(method, rmiExceptionType)) {
                  // EJB 1.1 6.5.5
                  message(method, "AuditEJB_HOME.5", new object[]{method});
              }
              if (matchMethod(method, "create")) {
                  if ((requiredType == remoteHomeType) && !checkRequiredClass(method.getReturnType().getReferencedClass(), ejbObjectType)) {
                      // EJB 1.1 6.5.6
                      message(method, "AuditEJB_HOME.1", new object[]{type, method});
                  }
                  // Create methods must declare CreateException for both home kinds, unlike the
                  // two return-type checks.
                  if (!checkThrowsException(method, ejbCreateExceptionType)) {
                      // EJB 1.1 6.5.7
                      message(method, "AuditEJB_HOME.2", new object[]{method});
                  }
                  // EJB 2.0 14.4.2
                  if ((requiredType == localHomeType) && !checkRequiredClass(method.getReturnType().getReferencedClass(), ejbLocalObjectType)) {
                      message(method, "AuditEJB_HOME.4", new object[]{type, method});
                  }
              }
              else if (matchMethod(method, "find")) {
                  if (!checkThrowsException(method, ejbFindExceptionType)) {
                      // EJB 1.1 6.5.9
                      message(method, "AuditEJB_HOME.3", new object[]{method});
                  }
              }
              else {
                  //user defined methods does not have required rules
              }
          }
      }

      public override AptClass[] getRequiredClasses() {
          // The assignments inside the array initializer set the fields that checkProviderClass
          // compares, and each call repeats both lookups.
          return new AptClass[]{(remoteHomeType = getModel().findClass("javax.ejb.EJBHome")),
                                (localHomeType = getModel().findClass("javax.ejb.EJBLocalHome"))};
      }

      public EJB_HOME() : base() {
      }
  }
}
