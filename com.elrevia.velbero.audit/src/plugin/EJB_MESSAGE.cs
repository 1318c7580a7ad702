/*
 * Audits message-driven bean classes. The class must pass checkRequiredClass against
 * javax.jms.MessageListener, be public, be neither final nor abstract and pass checkConstructor.
 * Each method is then checked: finalize is reported, and ejbCreate must return void and take no
 * parameters.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core;

namespace com.elrevia.velbero.audit.plugin
{
  /** Rule to verify Message driven Beans */
  public class EJB_MESSAGE : RequiresFinder {

    private const int VOID_KIND = 109;

    private AptClass jxMESSAGELISTENER;

    /** Check the provider class
     *
     * @param type the class
     * @param requiredClass the required class (not needed)
     */
    public override void checkProviderClass(AptClass type, AptClass requiredClass) {

      // Set by any method named exactly ejbCreate, even one that fails the checks below, so the
      // missing-method message appears only when no ejbCreate exists at all.
      bool foundempty = false;

      AptMethod[] methods = type.getMethods();

      if (!checkRequiredClass(type, jxMESSAGELISTENER)) message(type, "AuditEJB_MESSAGE.1", new object[]{type});
      if (!type.isPublic()) message(type, "AuditEJB_MESSAGE.2", new object[]{type});
      if (type.isFinal() || type.isAbstract()) message(type, "AuditEJB_MESSAGE.3", new object[]{type});
      if (!checkConstructor(type)) message(type, "AuditEJB_MESSAGE.4", new object[]{type});
	

      // Check the methods

      for (int i = 0; i < methods.Length; i++) {
        AptMethod method = methods[i];

        if (isFinalizeMethod(method)) { // Definition : 3.5
          // The class, not the method, is passed as the message argument.
          message(method, "AuditEJB_MESSAGE.5", new object[]{type});

        } else if (equalsMethod(method, "ejbCreate")) { // Definition : 15.4

	foundempty = true;

          if (method.getReturnType().getKind() != VOID_KIND) {
            message(method, "AuditEJB_MESSAGE.7", new object[]{method});
          }
          if (method.getParameters().Length != 0) {
            message(method, "AuditEJB_MESSAGE.8", new object[]{method});
          }
        }
      }
    
      if (!foundempty) message(type, "AuditEJB_MESSAGE.6", new object[]{type});
    }

    public override AptClass[] getRequiredClasses() {
      return new AptClass[]{getModel().findClass("javax.ejb.MessageDrivenBean")};
    }

    /// <summary>
    /// jxMESSAGELISTENER is assigned only here, so this has to run before checkProviderClass.
    /// </summary>
    public override void setParameters(IParameterRegistry registry) {
      jxMESSAGELISTENER = getModel().findClass("javax.jms.MessageListener");
      base.setParameters(registry);
    }
  }
}
