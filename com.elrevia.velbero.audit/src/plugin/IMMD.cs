/*
 * Checks each method named main in a class for a valid entry-point declaration. Two parameters
 * switch the signature check and the position check.
 */
using System;
using com.elrevia.velbero.core;
using com.elrevia.velbero.apt;
namespace com.elrevia.velbero.audit.plugin
{
    
    public class IMMD : com.elrevia.velbero.audit.impl.AuditRuleImpl
    {
        private bool checkSignature;
        private bool checkPosition;

        /// <summary> The constructor registers with parent rule and sets level.
        /// 
        /// </summary>
        public IMMD()
            : base(4)
        {
        }

        public override void  setParameters(IParameterRegistry registry)
        {
            // By default signature reports are on and position reports are off.
            checkSignature = registry.getBooleanValue("signature", true);
            checkPosition = registry.getBooleanValue("position", false);
        }

        public override void  visitClass(AptClass type)
        {
            AptMethod[] methods = type.getMethods();

            for (int i = 0; i < methods.Length; i++)
            {
                if (methods[i].getName().Equals("main"))
                {
                    // A main inside a nested class that is not static is reported with AuditIMMD.3
                    // before its signature is examined.
                    if (type.getDeclaringClass() != null && !type.isStatic())
                    {
                        message(methods[i], "AuditIMMD.3", new object[] { type });
                    }
                    else if ("main(java.lang.String[])".Equals(methods[i].getSignature()) && methods[i].isStatic() && methods[i].isPublic() && methods[i].getReturnType() != null && methods[i].getReturnType().getKind() == AptObject.VOID_TYPE)
                    {
                        // A well-formed main (exactly this signature, public, static, with return
                        // kind 401) is reported with AuditIMMD.2 only when position checking is on
                        // and it is not the last entry of getMethods().
                        if (checkPosition && i != methods.Length - 1)
                        {
                            message(methods[i], "AuditIMMD.2", new object[] { methods[i] });
                        }
                    }
                    else if (checkSignature)
                    {
                        // Any other main, including overloads with other parameters, is reported
                        // with AuditIMMD.1 when signature checking is on.
                        message(methods[i], "AuditIMMD.1", new object[] { methods[i] });
                    }
                }
            }
        }
    }
}
