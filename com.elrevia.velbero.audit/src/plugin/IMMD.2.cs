using com.elrevia.velbero.apt;
using com.elrevia.velbero.core;

namespace com.elrevia.velbero.audit.plugin
{
/**
 * IMMD - Small class for detecting wrongly defined main-Methods.
 * - reports wrongly defined main-Methods
 * - reports main-Methods, inside a non-top level class.
 * - reports main-Methods followed by other methods after declaration.
 */
public class IMMD : AuditRule
{
  private bool noStringArray;
  private bool following;
      
  public IMMD()
    : base(4)
  {
  }
  
  public override void setParameters(IParameterRegistry registry)
  {
    // The signature check is on by default; the position check is off.
    noStringArray = registry.getBooleanValue("signature", true);
    following = registry.getBooleanValue("position", false);
  }
  
  public override void visitClass( com.elrevia.velbero.apt.AptClass type )
  {
    AptMethod[] methods = type.getMethods();
  	for (int i=0; i<methods.Length; i++)
    {
      if ("main".Equals(methods[i].getName()))
      {
        // A main in a nested class that is not static is reported, whatever its signature.
        if (type.getDeclaringClass() != null && !type.isStatic())
        {
          message(methods[i], "AuditIMMD.3", new object[] {type});
        }
        else if ("main(java.lang.String[])".Equals(methods[i].getSignature()))
        {
          // A main(String[]) is flagged by the position check unless it is the last method
          // returned by getMethods.
          if (following && (i != (methods.Length-1)))
          {
            message(methods[i], "AuditIMMD.2", new object[] {methods[i]});
          }
        }
        else if (noStringArray)
        {
          message(methods[i], "AuditIMMD.1", new object[] {methods[i]});
        }
      }
    }
  }
}
}
