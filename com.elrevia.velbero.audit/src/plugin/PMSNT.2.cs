/*
 * Reports methods of a class whose name reappears after a method of another name, with one report
 * per name placed on the first separated method.
 */
namespace com.elrevia.velbero.audit.plugin
{
    using System;
    using com.elrevia.velbero.apt;
    using com.ms.vjsharp.lang;

    /// <summary>
    /// AuditPMSNT: Methods with the same name should be placed together.
    /// </summary>
    public class PMSNT : AuditRule
    {
        /// <summary>
        /// Initializes an instance of this class.
        /// </summary>
        public PMSNT() : base(AuditRule.METHOD_UNIT)
        {
        }
        
        /// <summary>
        /// @see AptVisitor#visitClass
        /// </summary>
        public override void visitClass(AptClass type)
        {
            AptMethod[] otherMethods = type.getMethods();
            // hit marks methods already grouped under an earlier same-named method, so no group
            // starts at them.
            bool[] hit = new bool[otherMethods.Length];

            for (int i = 0; i < otherMethods.Length; ++i)
            {
                if (hit[i])
                    continue;

                String name = otherMethods[i].getName();
                // b1 stays true while only same-named methods follow; b2 limits the report to one
                // per name.
                bool b1 = true;
                bool b2 = true;
                for (int j = i + 1; j < otherMethods.Length; ++j)
                    if (!hit[j] && StringImpl.equals(otherMethods[j].getName(), name))
                        {
                            // Example: methods a, b, a, a report only the third: b clears b1, the
                            // third a is reported and clears b2, and the fourth is only marked.
                            if (!b1)
                            {
                                if (b2)
                                    message(otherMethods[j], "AuditPMSNT.1",
                                            new object[] { otherMethods[j] });
                                b2 = false;
                            }
                            hit[j] = true;
                        }
                        else b1 = false;
            }
        }
    }
}
