/*
 * Tracks which enumeration-like constant group each integer variable, parameter and method return
 * is used with, and reports where constants of different groups meet. visitExpression looks at
 * binary expressions, assignments, variable initializers, returns, call arguments and switch
 * labels. For each one it records the first group seen on the target declaration as a
 * VarAssignment audit record. It reports a conflict when a later use brings a group that neither
 * specializes the record nor is compatible with it. Return and parameter records also place the
 * topmost overridden methods into two sets, and analyzeModel walks each of them with all its
 * overriders to report hierarchies whose implementations disagree. The literal 0 is tracked as the
 * shared ZERO_VALUE group, which may later be narrowed to a geometric group and is accepted where
 * a geometric group is already recorded.
 */
using System;
namespace com.elrevia.velbero.audit.plugin
{
    using AptAuditData = com.elrevia.velbero.apt.AptAuditData;
    using AptDeclaration = com.elrevia.velbero.apt.AptDeclaration;
    using AptExpression = com.elrevia.velbero.apt.AptExpression;
    using AptModel = com.elrevia.velbero.apt.AptModel;
    using AptObject = com.elrevia.velbero.apt.AptObject;
    using AptPosition = com.elrevia.velbero.apt.AptPosition;
    using AptType = com.elrevia.velbero.apt.AptType;
    using AptVariable = com.elrevia.velbero.apt.AptVariable;
    using AptExpressionStatement = com.elrevia.velbero.apt.AptExpressionStatement;
    using AptReturnStatement = com.elrevia.velbero.apt.AptReturnStatement;
    using AptStatement = com.elrevia.velbero.apt.AptStatement;
    using AptSwitchStatement = com.elrevia.velbero.apt.AptSwitchStatement;
    using AptCaseLabel = com.elrevia.velbero.apt.AptCaseLabel;
    using AptLiteralExpression = com.elrevia.velbero.apt.AptLiteralExpression;
    using AptMethod = com.elrevia.velbero.apt.AptMethod;
    using AptMethodCallExpression = com.elrevia.velbero.apt.AptMethodCallExpression;
    using AptUnaryExpression = com.elrevia.velbero.apt.AptUnaryExpression;
    using AptBinaryExpression = com.elrevia.velbero.apt.AptBinaryExpression;
    using AptAssignmentExpression = com.elrevia.velbero.apt.AptAssignmentExpression;
    using IAuditMessage = com.elrevia.velbero.core.audit.IAuditMessage;
    using AuditRuleImpl = com.elrevia.velbero.audit.impl.AuditRuleImpl;
    using HashSet = java.util.HashSet;
    using HashMap = java.util.HashMap;
    using Iterator = java.util.Iterator;

    public class IET : AuditRuleImpl
    {
        /// <summary>
        /// Single shared instance standing for a literal 0. Every check compares against it by
        /// reference, so only this object counts as the zero group.
        /// </summary>
        private static readonly EnumData ZERO_VALUE = EnumData.ZERO_MASK;

        /// <summary>
        /// Topmost methods (those overriding nothing) whose return has a recorded group. The set
        /// drops duplicates, so analyzeModel walks each root once.
        /// </summary>
        private HashSet myReturnEnumMethods;
        /// <summary>
        /// Topmost methods registered by setVariableProperty. analyzeModel checks each parameter
        /// position of these against their overriders.
        /// </summary>
        private HashSet myMethodWithEnumParams;
        public  IET() : base(4102)
        {
            myReturnEnumMethods = new HashSet();
            myMethodWithEnumParams = new HashSet();
        }

        /// <summary>
        /// Stores prop as the declaration's audit record. When the declaration has kind 305 and a
        /// declaring method, that method is also queued for the parameter pass of analyzeModel. If
        /// the method overrides others, each of its overridden methods that itself overrides
        /// nothing is queued instead. A declaration without a declaring method only gets the
        /// record.
        /// </summary>
        private void  setVariableProperty(AptDeclaration decl, VarAssignment prop)
        {
            if (((AptObject) decl).getKind() == AptObject.FORMAL_PARAMETER_DECLARATION)
            {
                AptMethod m = ((AptObject) decl).getDeclaringMethod();
                if (m != null)
                {
                    AptMethod[] overridden = m.getOverridden();
                    if (overridden.Length == 0)
                        myMethodWithEnumParams.add(m);
                    else
                    {
                        // An overridden method that overrides something further is skipped, so
                        // only methods at the top of a chain are added.
                        for (int i = 0; i < overridden.Length; ++i)
                            if (overridden[i].getOverridden().Length == 0)
                                myMethodWithEnumParams.add(overridden[i]);
                    }
                }
            }
            // The new record replaces any earlier one, which is how a ZERO_VALUE record gets
            // narrowed to a geometric group.
            decl.setAuditData(prop);
        }

        /// <summary>
        /// Reads only the sets filled by visitExpression and setVariableProperty, so only methods
        /// seen before this call are checked. For each root it compares the recorded group of the
        /// root and of every overrider. On a conflict it emits one summary message, then one
        /// message per distinct group built from it, then one entry per method.
        /// </summary>
        public override void  analyzeModel(AptModel model)
        {
            Iterator it = myReturnEnumMethods.iterator();
            while (it.hasNext())
            {
                AptMethod curMethod = (AptMethod) it.next();
                AptMethod runningMethod = curMethod;
                // The walk below visits the root first and then each overrider, overriders.Length
                // + 1 steps in all.
                AptMethod[] overriders = curMethod.getOverriders();
                bool conflictingDomains = false;
                EnumData lastEnumDomain = null;
                // Merge rule: the first record sets lastEnumDomain, and ZERO_VALUE followed by a
                // geometric group moves it to that group. A geometric group followed by ZERO_VALUE
                // is tolerated, and any other change is a conflict. Example: the root returns
                // ZERO_VALUE, overrider 0 geometric G, overrider 1 ZERO_VALUE, so lastEnumDomain
                // goes null, ZERO_VALUE, G and stays G. If overrider 2 returns another group H,
                // the loop breaks with conflictingDomains true.
                for (int i = 0; ; ++i)
                {
                    VarAssignment property = (VarAssignment) curMethod.getAuditData(java.lang.Class.FromType(typeof(IET.VarAssignment)));
                    // A method with no record, or one repeating the current group, leaves
                    // lastEnumDomain unchanged.
                    if (property != null && property.pseudoEnum != lastEnumDomain)
                    {
                        if (lastEnumDomain == null)
                            lastEnumDomain = property.pseudoEnum;
                        else if (lastEnumDomain == ZERO_VALUE && property.pseudoEnum.isGeometricProgression())
                            lastEnumDomain = property.pseudoEnum;
                        else if (!(lastEnumDomain.isGeometricProgression() && property.pseudoEnum == ZERO_VALUE))
                        {
                            conflictingDomains = true;
                            break;
                        }
                    }
                    // The exit test follows the check, so the last overrider is still examined.
                    // With no overriders only the root is looked at.
                    if (i == overriders.Length)
                        break;
                    curMethod = overriders[i];
                }
                
                if (conflictingDomains)
                {
                    // message may return null, and then nothing more is reported for this
                    // hierarchy.
                    IAuditMessage methodProblem = message(runningMethod, "AuditIET.8", null);
                    if (methodProblem != null)
                    {
                        curMethod = runningMethod;
                        lastEnumDomain = null;
                        // Keeps the message created for each group, so every distinct group is
                        // introduced once however many methods use it.
                        HashMap domainMessages = new HashMap();
                        for (int i = 0; ; ++i)
                        {
                            VarAssignment property = (VarAssignment) curMethod.getAuditData(java.lang.Class.FromType(typeof(IET.VarAssignment)));
                            if (property != null)
                            {
                                IAuditMessage domainMessage;
                                // ZERO_VALUE has no constant to point at, so its message is
                                // anchored on the first method found with a zero record. Other
                                // groups are anchored on their first constant and named by their
                                // ToString text.
                                if (property.pseudoEnum == ZERO_VALUE)
                                {
                                    domainMessage = (IAuditMessage) domainMessages.get(ZERO_VALUE);
                                    if (domainMessage == null)
                                    {
                                        domainMessage = message(methodProblem, curMethod, "AuditIET.9", null);
                                        domainMessages.put(ZERO_VALUE, domainMessage);
                                    }
                                }
                                else 
                                {
                                    domainMessage = (IAuditMessage) domainMessages.get(property.pseudoEnum);
                                    if (domainMessage == null)
                                    {
                                        domainMessage = message(methodProblem, property.pseudoEnum.getConstants()[0], "AuditIET.10", new Object[]{property.pseudoEnum.ToString()});
                                        domainMessages.put(property.pseudoEnum, domainMessage);
                                    }
                                }
                                // Each method with a record then gets an AuditIET.11 entry at the
                                // position where its group was recorded, built from its group's
                                // message.
                                if (domainMessage != null) 
                                    this.message(domainMessage, property.accessor, "AuditIET.11", new Object[]{curMethod});
                            }
                            if (i == overriders.Length)
                                break;
                            curMethod = overriders[i];
                        }
                    }
                }
            }
            // Parameter pass: applies the same merge rule and reporting to each parameter position
            // p of every root and its overriders, one position at a time.
            it = myMethodWithEnumParams.iterator();
            while (it.hasNext())
            {
                AptMethod curMethod = (AptMethod) it.next();
                AptMethod runningMethod = curMethod;
                AptMethod[] overriders = curMethod.getOverriders();
                AptVariable[] parameters = curMethod.getParameters();
                for (int p = 0; p < parameters.Length; ++p)
                {
                    // The inner walk moves curMethod along the overriders, so it must go back to
                    // the root before each parameter position.
                    curMethod = runningMethod;
                    bool conflictingDomains = false;
                    EnumData lastEnumDomain = null;
                    for (int i = 0; ; ++i)
                    {
                        // Parameters are taken by index from each overrider, so positions are
                        // paired, not names.
                        VarAssignment property = (VarAssignment) curMethod.getParameters()[p].getAuditData(java.lang.Class.FromType(typeof(IET.VarAssignment)));
                        if (property != null && property.pseudoEnum != lastEnumDomain)
                        {
                            if (lastEnumDomain == null)
                                lastEnumDomain = property.pseudoEnum;
                            else if (lastEnumDomain == ZERO_VALUE && property.pseudoEnum.isGeometricProgression())
                                lastEnumDomain = property.pseudoEnum;
                            else if (!(lastEnumDomain.isGeometricProgression() && property.pseudoEnum == ZERO_VALUE))
                            {
                                conflictingDomains = true;
                                break;
                            }
                        }
                        if (i == overriders.Length)
                            break;
                        curMethod = overriders[i];
                    }
                    if (conflictingDomains)
                    {
                        // The summary names the root's parameter at position p.
                        IAuditMessage methodProblem = message(runningMethod, "AuditIET.12", new Object[]{parameters[p]});
                        if (methodProblem != null)
                        {
                            curMethod = runningMethod;
                            lastEnumDomain = null;
                            HashMap domainMessages = new HashMap();
                            for (int i = 0; ; ++i)
                            {
                                VarAssignment property = (VarAssignment)curMethod.getParameters()[p].getAuditData(java.lang.Class.FromType(typeof(IET.VarAssignment)));
                                if (property != null)
                                {
                                    IAuditMessage domainMessage;
                                    if (property.pseudoEnum == ZERO_VALUE)
                                    {
                                        domainMessage = (IAuditMessage)domainMessages.get(ZERO_VALUE);
                                        if (domainMessage == null)
                                        {
                                            domainMessage = message(methodProblem, curMethod, "AuditIET.13", null);
                                            domainMessages.put(ZERO_VALUE, domainMessage);
                                        }
                                    }
                                    else 
                                    {
                                        domainMessage = (IAuditMessage)domainMessages.get(property.pseudoEnum);
                                        if (domainMessage == null)
                                        {
                                            domainMessage = message(methodProblem, property.pseudoEnum.getConstants()[0], "AuditIET.14", new Object[]{property.pseudoEnum.ToString()});
                                            domainMessages.put(property.pseudoEnum, domainMessage);
                                        }
                                    }
                                    if (domainMessage != null) 
                                        this.message(domainMessage, property.accessor, "AuditIET.11", new Object[]{curMethod});
                                }
                                if (i == overriders.Length)
                                    break;
                                curMethod = overriders[i];
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the located group only when it passes isProgression, otherwise null, and callers
        /// then fall back to getEnumMask.
        /// </summary>
        private EnumData getEnum(AptExpression expr)
        {
            EnumData e = EnumData.locateEnum(expr);
            return (e != null && e.isProgression() ? e : null);
        }
        
        /// <summary>
        /// Finds the single group of an expression by kind. Kind 139 gives its located group if
        /// geometric, and a literal 0 gives ZERO_VALUE. Kind 148 passes through to its operand, and
        /// kind 129 combines both sides. Anything else gives null. Because it can report AuditIET.7
        /// itself, each call on the same mixed expression can emit that message again.
        /// </summary>
        private EnumData getEnumMask(AptExpression expr)
        {
            switch (((AptObject)expr).getKind())
            {
                case AptObject.FIELD_ACCESS_EXPRESSION:
                    EnumData e = EnumData.locateEnum(expr);
                    if (e != null && e.isGeometricProgression())
                        return e;
                    break;
                case AptObject.INT_LITERAL_EXPRESSION:
                    if (((AptLiteralExpression)expr).getIntValue() == 0)
                        return ZERO_VALUE;
                    break;
                case AptObject.BNOT_EXPRESSION:
                    return getEnumMask(((AptUnaryExpression)expr).getOperand());
                case AptObject.BOR_EXPRESSION:
                    EnumData lo = getEnumMask(((AptBinaryExpression)expr).getLeftOperand());
                    EnumData ro = getEnumMask(((AptBinaryExpression)expr).getRightOperand());
                    // Equal sides give that value, including two ZERO_VALUE or two null results.
                    // Example: sides from geometric groups A and B give lo A and ro B, both
                    // non-null with A geometric, so AuditIET.7 is reported and null is returned.
                    // One side giving null, such as a nonzero literal, makes the result null with
                    // no report.
                    if (lo == ro)
                        return lo;
                    if (lo != null && ro != null)
                        if (lo.isGeometricProgression() || ro.isGeometricProgression())
                            message(expr, "AuditIET.7", null);
                    break;
            }
            return null;
        }
        
        /// <summary>
        /// True when the new group may replace the record: nothing is recorded yet, or ZERO_VALUE
        /// is recorded and a geometric group arrives. Callers test this first, so
        /// isCompatibleDomains only sees a non-null record.
        /// </summary>
        public static bool isDomainSpecialization(VarAssignment varDomain, EnumData enumType)
        {
            return (varDomain == null || (varDomain.pseudoEnum == ZERO_VALUE && enumType.isGeometricProgression()));
        }
        
        /// <summary>
        /// True when the use fits the record unchanged: the same group instance, or a geometric
        /// record meeting ZERO_VALUE. varDomain must be non-null. Example: a record of geometric G
        /// with ZERO_VALUE arriving is compatible. A ZERO_VALUE record with G arriving is not, but
        /// isDomainSpecialization accepts it.
        /// </summary>
        public static bool isCompatibleDomains(VarAssignment varDomain, EnumData enumType)
        {
            return (varDomain.pseudoEnum == enumType || (varDomain.pseudoEnum.isGeometricProgression() && enumType == ZERO_VALUE));
        }

        /// <summary>
        /// Audit record kept on a declaration or method. pseudoEnum is its bound group, and
        /// accessor is the position of the expression that set it, which later conflict messages
        /// point back to. It is read back through getAuditData keyed by this class.
        /// </summary>
        public class VarAssignment : AptAuditData
        {
            public AptPosition accessor;
            public EnumData pseudoEnum;
            public VarAssignment(AptPosition accessor, EnumData pseudoEnum)
            {
                this.accessor = accessor;
                this.pseudoEnum = pseudoEnum;
            }
        }

        /// <summary>
        /// The branches are tested in order and only one runs, so a binary expression never reaches
        /// the later parent-based checks. Each branch finds the group on the constant side. It then
        /// records that group on the target when isDomainSpecialization holds, or reports a pair of
        /// messages when the record is incompatible. Those are AuditIET.1/2, AuditIET.3/4 for
        /// returns or AuditIET.5/6 for call arguments.
        /// </summary>
        public override void  visitExpression(AptExpression expr)
        {
            IET enumChecker = this;
            if (expr is AptBinaryExpression)
            {
                AptExpression lo = ((AptBinaryExpression) expr).getLeftOperand();
                AptExpression ro = ((AptBinaryExpression) expr).getRightOperand();
                // With two constant sides, only kind 129 is checked, for mixed geometric groups,
                // and nothing is recorded.
                if (lo.isConstant())
                {
                    if (ro.isConstant())
                    {
                        if (((AptObject) (AptBinaryExpression) expr).getKind() == AptObject.BOR_EXPRESSION)
                        {
                            EnumData lhsEnumDomain = enumChecker.getEnumMask(lo);
                            EnumData rhsEnumDomain = enumChecker.getEnumMask(ro);
                            if (lhsEnumDomain != rhsEnumDomain && lhsEnumDomain != null && rhsEnumDomain != null)
                                if (lhsEnumDomain.isGeometricProgression() || rhsEnumDomain.isGeometricProgression())
                                    message(expr, "AuditIET.7", null);
                        }
                        return ;
                    }
                    else
                    {
                        // With only the left side constant, the sides swap so lo is the
                        // non-constant operand that gets the record and ro is the constant whose
                        // group is read.
                        AptExpression t = lo; lo = ro; ro = t;
                    }
                }
                AptType ty = ro.getType();
                // Only operands whose type has kind 407 are tracked.
                if (ty != null && ((AptObject)ty).getKind() == AptObject.INT_TYPE)
                {
                    AptDeclaration decl = lo.getReferencedDeclaration();
                    if (decl != null)
                    {
                        VarAssignment enumDomain = (VarAssignment) decl.getAuditData(java.lang.Class.FromType(typeof(IET.VarAssignment)));
                        EnumData enumType;
                        // Kinds 129, 128 and 127 accept only a mask group. Kinds 134 and 135 try a
                        // progression group and then a mask group. Any other kind ends the check.
                        switch (((AptObject)(AptBinaryExpression)expr).getKind())
                        {
                            case AptObject.BOR_EXPRESSION:
                            case AptObject.BXOR_EXPRESSION:
                            case AptObject.BAND_EXPRESSION:
                                enumType = enumChecker.getEnumMask(ro);
                                break;
                            case AptObject.EQ_EXPRESSION:
                            case AptObject.NE_EXPRESSION:
                                enumType = enumChecker.getEnum(ro);
                                if (enumType == null)
                                    enumType = enumChecker.getEnumMask(ro);
                                break;
                            default:
                                return ;
                        }
                        
                        // Example: comparing x with a constant of group A records A here. A later
                        // comparison with group B is neither a specialization nor compatible, so
                        // AuditIET.1 is reported at the first position and AuditIET.2 at this one.
                        if (enumType != null)
                            if (isDomainSpecialization(enumDomain, enumType))
                                enumChecker.setVariableProperty(decl, new VarAssignment(((AptObject)expr).getPosition(), enumType));
                            else if (!isCompatibleDomains(enumDomain, enumType))
                            {
                                // enumDomain is non-null here because isDomainSpecialization
                                // returned false.
                                IAuditMessage conflictingDomains = message(enumDomain.accessor, "AuditIET.1", new Object[]{decl.getName()});
                                if (conflictingDomains != null) 
                                    message(conflictingDomains, expr, "AuditIET.2", null);
                            }
                    }
                }
            }
            else if (expr is AptAssignmentExpression)
            {
                AptExpression lo = ((AptBinaryExpression)(AptAssignmentExpression) expr).getLeftOperand();
                AptExpression ro = ((AptBinaryExpression)(AptAssignmentExpression) expr).getRightOperand();
                AptType ty = ro.getType();
                if (ty != null && ((AptObject)ty).getKind() == AptObject.INT_TYPE)
                {
                    AptDeclaration decl = lo.getReferencedDeclaration();
                    if (decl != null)
                    {
                        VarAssignment enumDomain = (VarAssignment) decl.getAuditData(java.lang.Class.FromType(typeof(IET.VarAssignment)));
                        EnumData enumType;
                        // Kind 103 accepts a progression group or a mask group, and kinds 112 to
                        // 114 accept only a mask group. Other kinds are not tracked.
                        switch (((AptObject)expr).getKind())
                        {
                            case AptObject.ASSIGNMENT_EXPRESSION:
                                enumType = enumChecker.getEnum(ro);
                                if (enumType == null)
                                    enumType = enumChecker.getEnumMask(ro);
                                break;
                            case AptObject.ASSIGNMENT_BAND_EXPRESSION:
                            case AptObject.ASSIGNMENT_BXOR_EXPRESSION:
                            case AptObject.ASSIGNMENT_BOR_EXPRESSION:
                                enumType = enumChecker.getEnumMask(ro);
                                break;
                            default:
                                return ;
                        }
                        
                        if (enumType != null)
                            if (isDomainSpecialization(enumDomain, enumType))
                                enumChecker.setVariableProperty(decl, new VarAssignment(((AptObject)expr).getPosition(), enumType));
                            else if (!isCompatibleDomains(enumDomain, enumType))
                            {
                                IAuditMessage conflictingDomains = message(enumDomain.accessor, "AuditIET.1", new Object[]{decl.getName()});
                                if (conflictingDomains != null) 
                                    message(conflictingDomains, expr, "AuditIET.2", null);
                            }
                    }
                }
            }
            else if (((AptObject)expr).getParent() is AptVariable)
            {
                AptVariable var = (AptVariable) ((AptObject)expr).getParent();
                AptType type = expr.getType();
                // Final variables and variables declared in interfaces are skipped. Only other
                // initializers of a kind-407 type set or check the record.
                if ((!var.isFinal() && !((AptObject)var).getDeclaringClass().isInterface()) && (type != null && ((AptObject)type).getKind() == AptObject.INT_TYPE))
                {
                    VarAssignment enumDomain = (VarAssignment) var.getAuditData(java.lang.Class.FromType(typeof(IET.VarAssignment)));
                    EnumData enumType = enumChecker.getEnum(expr);
                    if (enumType == null)
                        enumType = enumChecker.getEnumMask(expr);
                    
                    if (enumType != null)
                        if (isDomainSpecialization(enumDomain, enumType))
                            enumChecker.setVariableProperty(var, new VarAssignment(((AptObject)expr).getPosition(), enumType));
                        else if (!isCompatibleDomains(enumDomain, enumType))
                        {
                            IAuditMessage conflictingDomains = message(enumDomain.accessor, "AuditIET.1", new Object[]{var.getName()});
                            if (conflictingDomains != null) 
                                message(conflictingDomains, expr, "AuditIET.2", null);
                        }
                }
            }
            else if (((AptObject)expr).getParent() is AptReturnStatement)
            {
                AptType type = expr.getType();
                if (type != null && ((AptObject)type).getKind() == AptObject.INT_TYPE)
                {
                    EnumData enumType = enumChecker.getEnum(expr);
                    if (enumType == null)
                        enumType = enumChecker.getEnumMask(expr);
                    
                    if (enumType != null)
                    {
                        // A return's record lives on the enclosing method itself.
                        AptMethod m = ((AptObject)(AptReturnStatement) ((AptObject)expr).getParent()).getDeclaringMethod();
                        if (m != null)
                        {
                            VarAssignment enumDomain = (VarAssignment) m.getAuditData(java.lang.Class.FromType(typeof(IET.VarAssignment)));
                            // When the return specializes the record, the method's topmost
                            // overridden methods are queued for the return pass before the record
                            // is replaced. If it overrides nothing, the method itself is queued.
                            if (isDomainSpecialization(enumDomain, enumType))
                            {
                                AptMethod[] overridden = m.getOverridden();
                                if (overridden.Length > 0)
                                {
                                    for (int i = 0; i < overridden.Length; ++i)
                                        if (overridden[i].getOverridden().Length == 0)
                                            myReturnEnumMethods.add(overridden[i]);
                                }
                                else
                                    myReturnEnumMethods.add(m);
                                // Set directly rather than through setVariableProperty, so return
                                // records never put the method into the parameter set.
                                m.setAuditData(new VarAssignment(((AptObject)expr).getPosition(), enumType));
                            }
                            else if (!isCompatibleDomains(enumDomain, enumType))
                            {
                                IAuditMessage methodProblem = message(enumDomain.accessor, "AuditIET.3", null);
                                if (methodProblem != null) 
                                    message(methodProblem, expr, "AuditIET.4", null);
                            }
                        }
                    }
                }
            }
            else if (expr is AptMethodCallExpression)
            {
                // Calls that resolve to no method are ignored.
                AptMethod mthd = ((AptMethodCallExpression) expr).getMethod();
                if (mthd != null)
                {
                    AptExpression[] args = ((AptMethodCallExpression) expr).getArguments();
                    AptVariable[] pars = mthd.getParameters();
                    // Arguments pair with parameters by position. Each argument's group is
                    // recorded on, or checked against, the callee's parameter, and
                    // setVariableProperty may queue the callee for the parameter pass.
                    for (int i = 0; i < args.Length && i < pars.Length; ++i)
                    {
                        AptType type = args[i].getType();
                        if (type != null && ((AptObject)type).getKind() == AptObject.INT_TYPE)
                        {
                            EnumData enumType = enumChecker.getEnum(args[i]);
                            if (enumType == null)
                                enumType = enumChecker.getEnumMask(args[i]);
                            if (enumType != null)
                            {
                                VarAssignment enumDomain = (VarAssignment) pars[i].getAuditData(java.lang.Class.FromType(typeof(IET.VarAssignment)));
                                if (isDomainSpecialization(enumDomain, enumType))
                                    enumChecker.setVariableProperty(pars[i], new VarAssignment(((AptObject)expr).getPosition(), enumType));
                                else if (!isCompatibleDomains(enumDomain, enumType))
                                {
                                    IAuditMessage conflictingDomains = message(enumDomain.accessor, "AuditIET.5", new Object[]{pars[i].getName()});
                                    if (conflictingDomains != null) 
                                        message(conflictingDomains, expr, "AuditIET.6", null);
                                }
                            }
                        }
                    }
                }
            }
            else if (((AptObject)expr).getParent() is AptSwitchStatement)
            {
                AptType ty = expr.getType();
                if (ty != null && ((AptObject)ty).getKind() == AptObject.INT_TYPE)
                {
                    // Only a selector that refers to a declaration is tracked. Its record is
                    // compared with every case label that has a condition.
                    AptDeclaration decl = expr.getReferencedDeclaration();
                    if (decl != null)
                    {
                        VarAssignment property = (VarAssignment) decl.getAuditData(java.lang.Class.FromType(typeof(IET.VarAssignment)));
                        AptSwitchStatement stmt = (AptSwitchStatement) ((AptObject)expr).getParent();
                        AptCaseLabel[] cases = stmt.getCaseLabels();
                        for (int i = 0; i < cases.Length; ++i)
                            if (cases[i].getCondition() != null)
                            {
                                // Labels go through getEnum only, so mask-style labels are not
                                // checked.
                                EnumData caseEnum = enumChecker.getEnum(cases[i].getCondition());
                                if (caseEnum != null)
                                    if (isDomainSpecialization(property, caseEnum))
                                    {
                                        // The local property is updated too, so later labels in
                                        // the same switch are compared with the group just
                                        // recorded. Example: labels from group A then group B
                                        // record A on the first and report AuditIET.1/2 on the
                                        // second.
                                        property = new VarAssignment(((AptObject)expr).getPosition(), caseEnum);
                                        enumChecker.setVariableProperty(decl, property);
                                    }
                                    else if (!isCompatibleDomains(property, caseEnum))
                                    {
                                        IAuditMessage conflictingDomains = message(property.accessor, "AuditIET.1", new Object[]{decl.getName()});
                                        if (conflictingDomains != null) 
                                            message(conflictingDomains, expr, "AuditIET.2", null);
                                    }
                            }
                    }
                }
            }
        }
    }
}
