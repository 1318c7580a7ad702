/*
 * Reports fields of a class that are not final, protected or private, with options to allow
 * package-access fields and, unless Formally is set, to skip classes with no executable fragments.
 */
namespace com.elrevia.velbero.audit.plugin
{
    using System;
    using com.elrevia.velbero.apt;
    using com.elrevia.velbero.core;

    /// <summary>
    /// AuditPPA: Avoid public attributes.
    /// </summary>
    public class PPA : AuditRule
    {
        private bool m_formally;
        private bool m_allowpackage;

        /// <summary>
        /// Initializes an instance of this class.
        /// </summary>
        public PPA() : base(AuditRule.METHOD_UNIT)
        {
        }

        /// <summary>
        /// @see com.elrevia.velbero.core.Registerable#setParameters
        /// </summary>
        public override void setParameters(IParameterRegistry registry)
        {
            // Both options default to false.
            m_formally = registry.getBooleanValue("Formally", false);
            m_allowpackage = registry.getBooleanValue("Allow package attributes", false);
        }
        
        /// <summary>
        /// @see AptVisitor#visitClass
        /// </summary>
        public override void visitClass(AptClass type)
        {
            AptVariable[] fields = type.getFields();

            for (int i = 0; i < fields.Length; ++i)
            {
                if (fields[i].isFinal() ||
                    fields[i].isProtected() ||
                    fields[i].isPrivate())
                    continue;
                // With package fields allowed, only public fields go on to be reported.
                if (m_allowpackage && !fields[i].isPublic())
                    continue;
                // This test runs only once a reportable field is found, and it returns from the
                // whole visit, so a class without executable fragments gets no report.
                if (!m_formally && type.getExecutableFragments().Length == 0)
                    return;
                message(fields[i], "AuditPPA.1", new Object[]{fields[i]});
            }
        }
    }
}
