/*
 * Extends the HTML template formatter with keys for shift operators, int and long type kinds,
 * integral domains and referenced declarations. Any other key is passed to the base.
 */
using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.dc;
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.core.misc.template;
using com.elrevia.velbero.dataflow.values;

namespace com.elrevia.velbero.audit.impl
{
    /// <summary>
    /// This class provides formatting functions for language elements
    /// in Apt.util.Messages format
    /// </summary>
    public class AuditTemplateFormatter : HTMLTemplateFormatter
    {

        /// <summary>
        /// Create an instance.
        /// </summary>
        /// <param name="language">one of the KindLanguage attributes
        /// </param>
        public AuditTemplateFormatter(int language)
            : base(language)
        {
            
        }

        /// <summary>
        /// Special handling of bitops.
        /// Note - only Q means qualified - this is a leftover and can't always be
        /// counted on.
        /// </summary>
        public override String format(Boolean isQualified, char key, Object printObject)
        {
            // Keys C and T expect printObject to be a java.lang.Integer, and codes they don't list
            // give null. A template's upper-case key arrives lower-cased with isQualified set.
            switch (isQualified ? char.ToUpperInvariant(key) : key)
            {
                case 'C':
                    switch (((java.lang.Integer)printObject).intValue())
                    {

                        case AptObject.SL_EXPRESSION:
                            return "<<";
                        case AptObject.SR_EXPRESSION:
                            return ">>";
                        case AptObject.BSR_EXPRESSION:
                            return ">>>";
                    }
                    return null;
                case 'T':
                    switch (((java.lang.Integer)printObject).intValue())
                    {
                        case AptObject.INT_TYPE:
                            return "int";
                        case AptObject.LONG_TYPE:
                            return "long";
                    }
                    return null;
                case 'I':
                    AptIntegralDomain id = (AptIntegralDomain)printObject;
                    // A domain with low 0 and high 255 prints as [0:255].
                    return "[" + id.getLowValue() + ":" + id.getHighValue() + "]";
                case 'R':
                    // Formats the declaration the expression refers to with the base's d key,
                    // keeping isQualified.
                    return base.format(isQualified, 'd', ((AptExpression)printObject).getReferencedDeclaration());
                default:
                    // Any other key gets the base formatter's handling.
                    return base.format(isQualified, key, printObject);
            }
        }
    }
}
