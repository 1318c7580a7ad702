/*
 * Reports EJB classes whose names do not fit the EJB type they match, and classes whose names look
 * like EJB roles but match none. getRequiredClasses looks up the javax.ejb types in the model and
 * keeps them in fields. visitClass tests each class against every required class and hands each
 * match to checkProviderClass, which compares against those fields by reference. The fields stay
 * null until getRequiredClasses runs, so it must come before any check. Names are tested only by
 * ordinal, case-sensitive prefix and suffix.
 */
using System;
using com.elrevia.velbero.apt;

namespace com.elrevia.velbero.audit.plugin
{
  /**
   * EJB_NAMES - make sure the required class members defined
   * by the various EJB subtypes have appropriate names
   */
  public class EJB_NAMES : RequiresFinder
  {
    private AptClass ejblocalhome;
    private AptClass ejbhome;
    private AptClass sessionbean;
    private AptClass entitybean;
    private AptClass local;
    private AptClass mdb;
    private AptClass enterprisebean;

    public override void visitClass (AptClass decl)
    {
      bool found = false;

      for (int i = 0; i < requiredClasses.Length; i++)
        if (checkRequiredClass(decl, requiredClasses[i])){
          checkProviderClass(decl, requiredClasses[i]);
          found = true;
        }

      // When no EJB type matched, a name that still ends in Bean or Home, or looks local, is
      // reported; one class can get up to three messages.
      if (!found){
        if (isBean(decl))
          message(decl, "AuditEJB_NAMES.4", new object[] { decl });
        if (isHome(decl))
          message(decl, "AuditEJB_NAMES.5", new object[] { decl });
        if (isLocal(decl))
          message(decl, "AuditEJB_NAMES.6", new object[] { decl });
      }
    }

    public override void checkProviderClass (AptClass type,
                                             AptClass requiredClass)
    {
      // The three checks below are independent, so one class can collect several messages: a bean
      // type must end in Bean, and any other type must not.
      if (requiredClass == sessionbean || 
          requiredClass == enterprisebean ||
          requiredClass == entitybean || 
          requiredClass == mdb){
        if (!isBean(type)) 
          message(type, "AuditEJB_NAMES.1", new object[] { type });
      }
      else if (isBean(type)) 
        message(type, "AuditEJB_NAMES.4", new object[] { type });
      
      if (requiredClass == ejbhome || 
          requiredClass == ejblocalhome){
        if (!isHome(type))
          message(type, "AuditEJB_NAMES.2", new object[] { type });
      }
      else if (isHome(type)) 
        message(type, "AuditEJB_NAMES.5", new object[] { type });
	
      // Example: AccountLocalHome matched as EJBLocalHome passes all three checks, since it is not
      // a bean type and lacks the Bean suffix, ends in Home, and ends in LocalHome.
      if (requiredClass == ejblocalhome){
        if (!isLocal(type)) 
          message(type, "AuditEJB_NAMES.3", new object[] { type });
      }
      else if (isLocal(type)) 
        message(type, "AuditEJB_NAMES.6", new object[] { type });
    }

    private bool isBean(AptClass a){
      return a.getName().EndsWith("Bean", StringComparison.Ordinal);
    }

    private bool isHome(AptClass a){
      return a.getName().EndsWith("Home", StringComparison.Ordinal);
    }

    private bool isLocal(AptClass a){
      // Both LocalCart and CartLocalHome count as local; CartLocalHome is also a home by isHome.
      return a.getName().StartsWith("Local", StringComparison.Ordinal) || a.getName().EndsWith("LocalHome", StringComparison.Ordinal);
    }

    /**
     * Returns the AptClasses required for this audit rule
     */
    public override AptClass[] getRequiredClasses(){
      ejblocalhome = getModel().findClass("javax.ejb.EJBLocalHome");
      ejbhome = getModel().findClass("javax.ejb.EJBHome");
      sessionbean = getModel().findClass("javax.ejb.SessionBean");
      entitybean = getModel().findClass("javax.ejb.EntityBean");
      local = getModel().findClass("javax.ejb.EJBLocalObject");
      enterprisebean = getModel().findClass("javax.ejb.EnterpriseBean");
      mdb = getModel().findClass("javax.ejb.MessageDrivenBean");

      return new AptClass[]{ejblocalhome,
                            ejbhome,
                            sessionbean,
                            entitybean,
                            local,
                            enterprisebean,
                            mdb};
    }
  }
}
