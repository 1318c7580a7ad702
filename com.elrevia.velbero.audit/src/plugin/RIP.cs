/*
 * Reports references to classes in the packages listed by the deprecated-packages parameter. Files
 * whose own package is on the list are skipped entirely. visitCompilationUnit sets processFile,
 * which the later visitors for fields, member access, methods, object creation and class ancestors
 * read, so the unit must be visited before its contents. Imports of a listed declaration of kind
 * 300 are reported directly, with the import as the argument. Imported classes, field and return
 * types, declaring classes and ancestors are checked by the package they belong to.
 */
using System;
using System.Collections;

using com.ms.vjsharp.lang;

using com.elrevia.velbero.core;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;

namespace com.elrevia.velbero.audit.plugin
{
    public class RIP
        : AuditRuleImpl
    {
        /// <summary>
        /// Holds AptPackage objects resolved from the parameter list; ids that findPackage cannot
        /// resolve are dropped.
        /// </summary>
        private ArrayList deprecatedPackages;

        /// <summary>
        /// Per-file flag set in visitCompilationUnit and read by every other visitor.
        /// </summary>
        private bool processFile;

        public RIP()
            : base(6)
        {
            deprecatedPackages = new ArrayList();
        }

        public override void setParameters(IParameterRegistry registry)
        {
            IListParameter param = (IListParameter) registry.getParameter("deprecated packages", 5);
            if (param != null)
            {
                IParameter[] packages = param.getParameters(false);
                for (int i = 0; i < packages.Length; i++)
                    if (!packages[i].getId().Equals("severity") 
                            && !packages[i].getId().Equals("enabled"))
                    {
                        AptPackage pkg = getModel().findPackage(packages[i].getId());
                        if (pkg != null)
                            deprecatedPackages.Add(pkg);
                    }
            }
        }

        public override void visitCompilationUnit(AptCompilationUnit file)
        {
            bool p = true;
            // XOR with true negates the lookup, so processFile is true only when the file's own
            // package is not on the list.
            this.processFile = deprecatedPackages.Contains(file.getPackage()) ^ p;
            if (!processFile)
                return;

            AptImport[] imports = file.getImports();
            for (int i = 0; i < imports.Length; i++)
            {
                AptDeclaration decl = imports[i].getImportedDeclaration();
                if (decl == null)
                    continue;

                // Declarations of kind 300 are looked up in the list themselves; imported classes
                // go through processClass, which tests their package instead.
                if (decl.getKind() == AptObject.PACKAGE_DECLARATION)
                {
                    if (deprecatedPackages.Contains(decl))
                    {
                        message(imports[i], "AuditRIP.1", new Object[]{imports[i]});
                    }
                }
                else if (decl is AptClass)
                    processClass(imports[i], (AptClass) decl);
            }
        }

        public override void visitVariable(AptVariable field)
        {
            if (processFile)
                processType(field, field.getType());
        }

        public override void visitAccessExpression(AptAccessExpression expr)
        {
            if (processFile)
            {
                AptDeclaration decl = expr.getReferencedDeclaration();
                // Only references to variables and methods are checked, through the class that
                // declares them.
                if (decl != null && (decl is AptVariable || decl is AptMethod))
                    processClass(expr, decl.getDeclaringClass());
            }
        }

        public override void visitMethod(AptMethod method)
        {
            if (processFile)
                processType(method, method.getReturnType());
        }

        public override void visitObjectCreationExpression(AptObjectCreationExpression expr)
        {
            if (processFile)
                processClass(expr, expr.getObjectClass());
        }

        public override void visitClass(AptClass type)
        {
            if (processFile)
            {
                AptClass[] parents = type.getAncestors();
                for (int i = 0; i < parents.Length; i++)
                    processClass(type, parents[i]);
            }
        }

        private void processType(AptObject referrer, AptType type)
        {
            if (type != null)
                processClass(referrer, type.getReferencedClass());
        }

        private void processClass(AptObject referrer, AptClass cls)
        {
            // Tests the package of the class, so any class in a listed package triggers a message,
            // and a null class is ignored. Unlike the direct import case, these messages carry no
            // argument.
            if (cls != null && deprecatedPackages.Contains(cls.getPackage()))
            {
                message(referrer, "AuditRIP.1", null);
            }
        }
    }

}
