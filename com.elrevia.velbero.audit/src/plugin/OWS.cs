/*
 * Reports a method when an ancestor class declares accessible methods with the same name whose
 * signatures the method's class does not redeclare, and lists those ancestor signatures.
 * visitClass passes only the first method of each name to processMethod. processMethod walks the
 * first-superclass chain and stops at the first ancestor for which checkAncestorClass, filtering
 * getOverloadedMethods, returns a non-empty list.
 */
using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.util;
using java.lang;
using java.util;

namespace com.elrevia.velbero.audit.plugin
{


    /// <summary>
    /// Overloaded methods and methods from parent class
    /// </summary>
    public class OWS : AuditRuleImpl
    {
        public OWS() : base(DECLARATION_GRP)
        {
        }

        public override void visitClass(AptClass type)
        {
            // Holds the names already processed, so overloads within the class produce at most one
            // report per name.
            HashSet set = new HashSet();
            AptMethod[] methods = type.getMethods();
            for (int i = 0; i < methods.Length; i++)
                if (!set.contains(methods[i].getName()))
                {
                    processMethod(methods[i]);
                    set.add(methods[i].getName());
                }
        }

        private void processMethod(AptMethod method)
        {
            // Private, static, final and abstract methods, and methods without a declaring class,
            // are never reported.
            if (method.isPrivate() || method.isStatic() || method.isFinal() || method.isAbstract() ||
                method.getDeclaringClass() == null)
                return;
            AptClass cls = method.getDeclaringClass();
            while (cls != null)
            {
                AptClass[] extClasses = cls.getSuperClass();
                if (extClasses.Length == 0)
                    return; // проверка завершена, мы вышли за границы класса
                cls = extClasses[0];
                SafeArrayList list = checkAncestorClass(method, cls);
                // A null or empty list moves on to the next ancestor; an empty list means every
                // same-named ancestor method is redeclared.
                if ((list != null) && list.size() > 0)
                {
                    SafeArrayList names = new SafeArrayList();
                    for (int i = 0; i < list.size(); i++)
                    {
                        StringBuffer name = new StringBuffer();
                        AptMethod ancMethod = (AptMethod)list.get(i);
                        name.append(ancMethod.getName()).append('(');
                        AptVariable[] decls = ancMethod.getParameters();
                        for (int j = 0; j < decls.Length; j++)
                        {
                            if (j > 0)
                                name.append(", ");
                            // Builds entries like foo(int, long), with parameter types rendered in
                            // the reported method's language.
                            name.append(decls[j].getType().getTypeName(method.getLanguage()));
                        }
                        name.append(')');
                        names.add(name.ToString());
                    }
                    message(method, "AuditOWS.1", new object[] { (object)names.toArray(new string[names.size()]) });
                    // Only the nearest ancestor with unredeclared overloads is reported.
                    return;
                }
            }
        }

        /// <summary>
        /// Returns null when the ancestor has no accessible method of that name; otherwise returns
        /// the subset whose signatures the declaring class does not find.
        /// </summary>
        private SafeArrayList checkAncestorClass(AptMethod method, AptClass superclass)
        {
            SafeArrayList list = getOverloadedMethods(superclass, method);
            if (list != null)
            {
                SafeArrayList result = new SafeArrayList();
                for (int i = 0; i < list.size(); i++)
                {
                    AptMethod ancMethod = (AptMethod)list.get(i);
                    if (method.getDeclaringClass().findMethod(ancMethod.getSignature(), false) == null)
                        result.add(ancMethod);
                }
                list = result;
            }
            return list;
        }

        /// <summary>
        /// Collects the type's instance methods that share the checked method's name and are
        /// public, protected, or internal in the same package; returns null when none qualify. A
        /// static method (object's Equals(object, object)) is no overload an override hides.
        /// </summary>
        private SafeArrayList getOverloadedMethods(AptClass type, AptMethod method)
        {
            SafeArrayList list = null;
            string name = method.getName();
            AptMethod[] methods = type.getMethods();
            for (int i = 0; i < methods.Length; i++)
                if (name.Equals(methods[i].getName()) && !methods[i].isStatic())
                    if (methods[i].isPublic() || methods[i].isProtected() ||
                        (methods[i].isInternal() && methods[i].getPackage() == method.getPackage()))
                    {
                        if (list == null)
                            list = new SafeArrayList();
                        list.add(methods[i]);
                    }
            return list;
        }
    }
}
