using com.elrevia.velbero.apt;

namespace com.elrevia.velbero.audit.plugin
{
  // This rule checks usage, presence of required methods, etc. for EJB
  // session beans.  Since this rule does required checks, subclass this rule
  // and set the appropriate messages if you wish to change the logic of the rule
  public class EJB_SESSION : RequiresFinder{

    /// <summary>
    /// ejbCreate return types are compared against this getKind() value, and any other kind is
    /// reported.
    /// </summary>
    private const int VoidKind = 109;
  
    /// <summary>
    /// Returns true only if at least one non-abstract ejbCreate exists. Abstract ones are still
    /// checked for visibility, modifiers and return type. A finalize method is reported against the
    /// class, not the method.
    /// </summary>
    private bool checkEjbCreate(AptClass a){
      bool found = false;
      AptMethod[] methods = a.getMethods();
      for (int i = 0; i < methods.Length; i++)
        if (matchMethod(methods[i], "ejbCreate")){
          if (!methods[i].isAbstract())
            found = true;
          if (!methods[i].isPublic())
            message(methods[i], "AuditEJB_SESSION.4", new object[] { methods[i] });
          if (methods[i].isFinal() || methods[i].isStatic())
            message(methods[i], "AuditEJB_SESSION.5", new object[] { methods[i] });

          if (methods[i].getReturnType().getKind() != VoidKind)
            message (methods[i], "AuditEJB_SESSION.6", new object[] { methods[i] });
        }
        else if (isFinalizeMethod(methods[i]))
          message(methods[i], "AuditEJB_SESSION.8", new object[] { a });

      return found;
    }

    public override void checkProviderClass (AptClass type,
                                             AptClass requiredClass){
      if (!type.isPublic())
        message(type, "AuditEJB_SESSION.1", new object[] { type });

      // A session bean class must be neither abstract nor final.
      if (type.isAbstract() || type.isFinal())
        message(type, "AuditEJB_SESSION.2", new object[] { type });

      if (!checkEjbCreate(type))
        message(type, "AuditEJB_SESSION.3", new object[] { type });

      if (!checkConstructor(type))
        message(type, "AuditEJB_SESSION.7", new object[] { type });
    }

    public override AptClass[] getRequiredClasses(){
      return new AptClass[]{getModel().findClass("javax.ejb.SessionBean")};
    }
  }
}
