/*
 * Audits classes for the required class javax.ejb.EntityBean. checkProviderClass checks the class
 * itself, then sorts its methods by name prefix into finder, post-create, create, select and home
 * groups. Each group has its own modifier, return and exception checks, and every violation is
 * reported through message with a message key. Create and void post-create methods are collected
 * during the scan and paired afterwards, so an unpaired method on either side is reported.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core;
using com.elrevia.velbero.util;

namespace com.elrevia.velbero.audit.plugin
{
  /** Rule to check EJB entity classes */
  public class EJB_ENTITY : RequiresFinder {

    private const int VOID_KIND = 109;

    /// <summary>
    /// Assigned only in setParameters, so setParameters has to run before checkProviderClass uses
    /// them.
    /// </summary>
    private AptClass jxFINDEREXCEPTION, jxCREATEEXCEPTION, jxREMEXCEPTION;

    /** Check the provider class
     *
     * @param type the class
     * @param requiredClass the required class (not needed)
     */
    public override void checkProviderClass(AptClass type, AptClass requiredClass) {

      // A create method is collected even when its other checks fail, while a post-create method
      // is collected only when it returns void.
      SafeArrayList foundCrtMethods = new SafeArrayList();
      SafeArrayList foundPostCrt = new SafeArrayList();

      AptMethod[] methods = type.getMethods();
      // Set by any finder named exactly ejbFindByPrimaryKey; if there is none, the class is
      // reported once after the loop.
      bool foundprimarykey = false;

      if (!type.isPublic()) message(type, "AuditEJB_ENTITY.1", new object[]{type});
      if (!checkConstructor(type)) message(type, "AuditEJB_ENTITY.15", new object[]{type});

      for (int i = 0; i < methods.Length; i++) {
        AptMethod method = methods[i];

        // Check finder method

        if (matchMethod(method, "ejbFind")) { // Definition : 9.3.3.5

          // A finder has to be abstract only when the class itself is abstract.
          if (type.isAbstract() && !method.isAbstract()) message(method, "AuditEJB_ENTITY.2", new object[]{method});
          if (!method.isPublic()) message(method, "AuditEJB_ENTITY.5", new object[]{method});
          if (method.isFinal() || method.isStatic()) message(method, "AuditEJB_ENTITY.7", new object[]{method});

          if (equalsMethod(method, "ejbFindByPrimaryKey")) foundprimarykey = true;



	// Check postCreate method

        } else if (matchMethod(method, "ejbPostCreate")) { // Definition : 9.3.3.4  
          if (method.isFinal() || method.isStatic()) message(method, "AuditEJB_ENTITY.7", new object[]{method});
          // A non-void ejbPostCreate is reported and left out of the pairing, so its ejbCreate
          // partner is then also reported as unpaired.
          if (method.getReturnType().getKind() != VOID_KIND) {
            message(method, "AuditEJB_ENTITY.8", new object[]{method});
          } else foundPostCrt.add(method);
          if (!method.isPublic()) message(method, "AuditEJB_ENTITY.5", new object[]{method});


	// Check create method

        } else if (matchMethod(method, "ejbCreate")) { // Definition : 9.3.3.3
          foundCrtMethods.add(method);
          if (!method.isPublic()) message(method, "AuditEJB_ENTITY.5", new object[]{method});
          if (method.getReturnType().getReferencedClass() == null) message(method, "AuditEJB_ENTITY.6", new object[]{method});
          if (method.isFinal() || method.isStatic()) message(method, "AuditEJB_ENTITY.7", new object[]{method});
          if (!checkThrowsException(method, jxCREATEEXCEPTION)) message(method, "AuditEJB_ENTITY.18", new object[]{method});



	// Check select method

        } else if (matchMethod(method, "ejbSelect")) { // Definition : 10.2.2
          if (!method.isPublic()) message(method, "AuditEJB_ENTITY.5", new object[]{method});
          if (!checkThrowsException(method, jxFINDEREXCEPTION)) message(method, "AuditEJB_ENTITY.13", new object[]{method});
          if (!method.isAbstract()) message(method, "AuditEJB_ENTITY.2", new object[]{method});


	// Check Home method

        } else if (matchMethod(method, "ejbHome")) {  // Definition : 9.3.3.6
          if (!method.isPublic()) message(method, "AuditEJB_ENTITY.5", new object[]{method});
          if (method.isStatic()) message(method, "AuditEJB_ENTITY.10", new object[]{method});
          // Unlike the other groups, a home method is reported when it does declare
          // RemoteException.
          if (checkThrowsException(method, jxREMEXCEPTION)) message(method, "AuditEJB_ENTITY.21", new object[]{method});

          // Check finalize method
        } else if (isFinalizeMethod(method)) {
          // The class, not the method, is passed as the message argument.
          message(method, "AuditEJB_ENTITY.3", new object[]{type});
        }
      }

      if (!foundprimarykey) message(type, "AuditEJB_ENTITY.9", new object[]{type});


      // Copied into arrays so that matched entries can be cleared to null, which lets each create
      // method pair with at most one post-create method.
      AptMethod[] postCrtMethods = (AptMethod[]) foundPostCrt.toArray(new AptMethod[0]);
      AptMethod[] crtMethods = (AptMethod[]) foundCrtMethods.toArray(new AptMethod[0]);
      for (int i = 0; i < postCrtMethods.Length; i++) {
        AptMethod mpost = postCrtMethods[i];
        for (int j = 0; j < crtMethods.Length; j++) {
          AptMethod mcrt = crtMethods[j];
          if (mcrt == null) continue;

          // Both offsets stop one character short of their prefix, so ejbCreateByName and
          // ejbPostCreateByName both yield eByName; the parameter lists must also match.
          if (mcrt.getName().Substring(8) == mpost.getName().Substring(12) && eqargs(mcrt, mpost)) {
            postCrtMethods[i] = null;
            crtMethods[j] = null;
            break;
          }
        }
        // An entry still set here found no create partner.
        if (postCrtMethods[i] != null) message(mpost, "AuditEJB_ENTITY.4", new object[]{mpost});
      }

      // Create methods that were never cleared had no matching post-create method.
      for (int i = 0; i < crtMethods.Length; i++) 
        if (crtMethods[i] != null) message(crtMethods[i], "AuditEJB_ENTITY.16", new object[]{crtMethods[i]});
    }


    /** Compare 2 methods to see what arguments are the same.  Return true if they are the same*/
    private bool eqargs(AptMethod m1, AptMethod m2) {
      // Lists of different length never match and two empty lists match; otherwise parameters are
      // compared pairwise in order with Equals.
      AptVariable[] a1 = m1.getParameters();
      AptVariable[] a2 = m2.getParameters();
      if (a1.Length != a2.Length) return false;
      for (int i = 0; i < a1.Length; i++) {
        if (!a1[i].Equals(a2[i])) return false;
      }
      return true;
    }

    public override AptClass[] getRequiredClasses() {
      return new AptClass[]{getModel().findClass("javax.ejb.EntityBean")};
    }

    public override void setParameters(IParameterRegistry registry) {
      jxFINDEREXCEPTION = getModel().findClass("javax.ejb.FinderException");
      jxCREATEEXCEPTION = getModel().findClass("javax.ejb.CreateException");
      jxREMEXCEPTION = getModel().findClass("java.rmi.RemoteException");
      base.setParameters(registry);
    }
  }
}
