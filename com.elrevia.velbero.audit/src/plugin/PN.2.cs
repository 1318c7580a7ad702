namespace com.elrevia.velbero.audit.plugin
{
    using System;
    using com.elrevia.velbero.apt;
    using com.elrevia.velbero.core;
    using com.ms.vjsharp.lang;
    using java.util;

    /// <summary>
    /// AuditPN: Package names should start with a valid domain.
    /// A domain is the first part of a package name; for example, BES is the domain
    /// portion of the package name BES.com.elrevia.intf.  The valid domains are
    /// given by the domain-list parameter.
    /// </summary>
    public class PN : AuditRule
    {
        /// <summary>
        /// Holds the allowed first segments of package names. It is filled only from the
        /// domain-list parameter, and is empty when that parameter is missing, in which case every
        /// non-empty named package is reported.
        /// </summary>
        private HashSet m_domainlist;

        /// <summary>
        /// Initializes an instance of this class.
        /// </summary>
        public PN() : base(AuditRule.METHOD_UNIT)
        {
            m_domainlist = new HashSet();
        }
        
        /// <summary>
        /// @see com.elrevia.velbero.core.Registerable#setParameters
        /// </summary>
        public override void setParameters(IParameterRegistry registry)
        {
            IListParameter param = (IListParameter) registry.getParameter("domain-list", AuditRule.LIST_TYPE);
            
            if (param != null)
            {
                IParameter[] plist = param.getParameters();
            
                for (int i = 0; i < plist.Length; ++i)
                {
                    m_domainlist.add(plist[i].getId());
                    java.lang.System.err.print(plist[i].getId());
                }
            }
        }

        /// <summary>
        /// @see AptVisitor#visitPackage
        /// </summary>
        public override void visitPackage(AptPackage pkg)
        {
            // The default package and packages without members are never reported.
            if (!pkg.isDefaultPackage() &&
                pkg.getMembers().Length > 0 &&
                !isDomainValid(pkg.getQualifiedName()))
            {
                message(pkg, "AuditPN.1", new object[] { pkg.getQualifiedName() });
            }
        }

        /// <returns>true if the given qualified package name (com.x.y) has its
        /// part before the dot marked as valid within the plugin parameterization.</returns>
        private bool isDomainValid(String packageName)
        {
            // The domain is everything before the first occurrence of character 46. A name without
            // that character is a domain by itself.
            int index = StringImpl.indexOf(packageName, 46);
            return m_domainlist.contains(index < 0 ? packageName :
                    StringImpl.substring(packageName, 0, index));
        }
    }
}
