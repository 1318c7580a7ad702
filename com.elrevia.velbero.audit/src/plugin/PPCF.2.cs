namespace com.elrevia.velbero.audit.plugin
{
    using System;
    using com.elrevia.velbero.apt;

    /// <summary>
    /// AuditPPCF:
    /// A public class should be declared before the non-public classes of the
    /// same source file.
    /// </summary>
    public class PPCF : AuditRule
    {
        /// <summary>
        /// Initializes an instance of this class.
        /// </summary>
        public PPCF() : base(AuditRule.METHOD_UNIT)
        {
        }
        
        /// <summary>
        /// @see AptVisitor#visitCompilationUnit
        /// </summary>
        public override void visitCompilationUnit(AptCompilationUnit file)
        {
            AptClass[] types = file.getClasses();
            for (int i = 0; i < types.Length; i++)
            {
                if (!types[i].isPublic())
                    continue;
                
                // Every public class is compared with every non-public class in the same file and
                // the same package.
                for (int j = 0; j < types.Length; j++)
                {
                    if (types[j].isPublic())
                        continue;
                    
                    if (types[i].getPackage() != types[j].getPackage())
                        continue;
                    
                    // A public class is reported once if any non-public class starts before it,
                    // measured by start offset.
                    if (types[j].getPosition().getStartOffset() < types[i].getPosition().getStartOffset())
                    {
                        message(types[i], "AuditPPCF.1", new Object[] { types[i] });
                        break;
                    }
                }
            }
        }
    }
}
