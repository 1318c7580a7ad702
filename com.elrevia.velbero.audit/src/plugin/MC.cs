/*
 * Flags a class whose dependencies lie mostly in a few other packages, and names the packages
 * where it would fit better. The visitors register each referenced declaration, variable type,
 * return type and thrown exception with ILC as an import of the visited element. analyzeClass
 * reads the class's gathered import coupling and tests it with isMisplaced, first against its own
 * package and then against each package met.
 */
using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.util;
using com.elrevia.velbero.core.audit;

namespace com.elrevia.velbero.audit.plugin
{
    public class MC : AuditRuleImpl
    {
        public MC() : base(EXPRESSION_GRP | DECLARATION_GRP)
        { }

        /// <summary>
        /// Packages seen by isMisplaced for the current class; it is reset per class and filled by
        /// the first call before analyzeClass iterates it.
        /// </summary>
        private java.util.HashSet packageSet;

        public override void visitAccessExpression(AptAccessExpression acc)
        {
            ILC.addImport(acc, acc.getReferencedDeclaration());
        }

        public override void visitVariable(AptVariable var)
        {
            AptType type = var.getType();
            ILC.addImport(var, type.getReferencedDeclaration());
        }

        public override void visitMethod(AptMethod method)
        {
            ILC.addImport(method, method.getReturnType().getReferencedDeclaration());
            AptClass[] exc = method.getExceptions();
            AptClass declarator = method.getDeclaringClass();
            // Exception types are recorded against the declaring class, not the method.
            for (int i = 0; i < exc.Length; i++)
                ILC.addImport(declarator, exc[i]);
        }

        public override void analyzeClass(AptClass type)
        {
            packageSet = new java.util.HashSet();
            AptDeclaration[] imp = ILC.getImportCoupling(type);
            if (isMisplaced(imp, type.getPackage()))
            {
                SafeArrayList newPck = new SafeArrayList();
                java.util.Iterator iter = packageSet.iterator();
                while (iter.hasNext())
                {
                    AptPackage pck = (AptPackage)iter.next();
                    // Only packages with sources are proposed, and only if the class would no
                    // longer count as misplaced there.
                    if (pck.hasSources())
                        if (!isMisplaced(imp, pck))
                            newPck.add(pck);
                }
                if (newPck.size() > 0)
                {
                    String[] names = new String[newPck.size()];
                    for (int i = 0; i < names.Length; i++)
                    {
                        AptPackage pck = (AptPackage)newPck.get(i);
                        names[i] = pck.getQualifiedName();
                    }
                    IAuditMessage msg = message(type, "AuditMC.1", new Object[] { type, names });
                    if (msg != null)
                        for (int i = 0; i < names.Length; i++)
                        {
                            AptPackage pck = (AptPackage)newPck.get(i);
                            message(msg, pck, "AuditMC.2", new Object[] { type, pck });
                        }
                }
            }
        }

        private bool isMisplaced(AptDeclaration[] imports, AptPackage thisPackage)
        {
            int sumImports = 0;
            packageSet.add(thisPackage);
            for (int i = 0; i < imports.Length; i++)
            {
                AptPackage pck = imports[i].getPackage();
                if (pck != thisPackage)
                {
                    packageSet.add(pck);
                    sumImports++;
                }
            }
            double packQuality;
            // With no imports the ratio is 0, but sumImports is also 0, so the result is false.
            if (imports.Length == 0)
                packQuality = 0;
            else
                packQuality = (double)(imports.Length - sumImports) / imports.Length;
            int packCount = packageSet.size() - 1;
            // Example: 2 imports from the own package O, 7 from P and 1 from Q give 8 of 10
            // foreign and 2 other packages, so true. Tested against P, only 3 of 10 are foreign,
            // so P is proposed; against Q, 9 are foreign, so Q is not.
            return packQuality < 0.33 && sumImports >= 6 && packCount <= 3;
        }
    }
}
