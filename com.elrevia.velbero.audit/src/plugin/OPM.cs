/*
 * Reports private instance methods, except those accepted by Util.isReadWriteMethod, whose
 * signature is also found in any ancestor along the chain of first superclasses.
 */
using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;

namespace com.elrevia.velbero.audit.plugin
{


    /// <summary>
    /// Overriding of private method
    /// </summary>
    public class OPM : AuditRuleImpl
    {
        public OPM() : base(DECLARATION_GRP)
        {
        }

        public override void visitMethod(AptMethod method)
        {
            // Проверка перегрузки метода в классах-предках.
            if (method.isPrivate() && !method.isStatic() && !Util.isReadWriteMethod(method) 
                && method.getDeclaringClass() != null)
            {
                AptClass cls = method.getDeclaringClass();
                while (cls != null)
                {
                    // Only the first entry of getSuperClass is followed.
                    AptClass[] extClasses = cls.getSuperClass();
                    if (extClasses.Length == 0)
                        break; // проверка завершена, мы вышли за границы класса
                    cls = extClasses[0];
                    // The walk continues after a match, so each ancestor that has the signature
                    // adds another message.
                    if (cls.findMethod(method.getSignature(), false) != null)
                    {
                        message(method, "AuditOPM.1", new Object[] { method });
                    }
                }
            }
        }
    }
}
