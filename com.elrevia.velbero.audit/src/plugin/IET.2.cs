/*
 * Checks that each variable, parameter and method return whose type has kind 115 only ever
 * receives values from one group of consecutive static final constants (an Enum), and reports
 * targets that mix groups. The host calls visitExpression for each expression: it classifies the
 * value flowing into a target with GetEnumSequenceType or GetEnumBitmaskType, which rely on
 * locateEnum to build Enum groups and cache them on the constants' audit data. The first
 * classification of a target is kept as a VarAssignment on its audit data, and later values are
 * compared with it. Methods whose parameters or returns were classified are collected in two sets,
 * which analyzeModel then walks after the visits to compare each method with its overriders.
 */
using System;
using com.elrevia.velbero.core.plugin;
using com.elrevia.velbero.core.plugin.audit;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.util;

namespace com.elrevia.velbero.audit.plugin
{
    ///<summary>
    ///Enum Domain Violations.
    ///</summary>
    public partial class IET : AuditRule
    {
        /// <summary>
        /// Root methods whose return value got a non-null group: a method that overrides nothing,
        /// or else each method it directly overrides that itself overrides nothing.
        /// </summary>
        private java.util.HashSet returnMethods;
        /// <summary>
        /// Root methods owning a classified parameter, collected by analyzeMethod with the same
        /// root rule as returnMethods.
        /// </summary>
        private java.util.HashSet parameterMethods;

        /// <summary>
        /// Shared marker for a literal whose integer value is 0; it is compared by reference and
        /// may sit alongside a bitmask (geometric) group without a report.
        /// </summary>
        public static readonly Enum zeroValue = new Enum();

        /// <summary>
        /// Marker stored on a constant that is not part of a run of two or more constants, so
        /// locateEnum returns null for it without scanning the class again.
        /// </summary>
        public static readonly Enum singleValue = new Enum();

        public IET() : base(6)
        {
            returnMethods = new java.util.HashSet();
            parameterMethods = new java.util.HashSet();
        }

        ///<summary>
        ///<para>This method must be overriden by any audit plugin that is interested
        ///in any data flow information.</para>
        ///</summary>
        ///<returns> true if the auditor needs data flow information to do its job.</returns>
        ///<exception cref="AuditPluginException">if an internal error prevents the plugin from completion.</exception>
        public override bool requiresDataFlowAnalysis()
        {
            return true;
        }

        /// <summary>
        /// Stores fv as d's audit data, which becomes the reference classification that later
        /// values for d are compared with. For a kind 99 declaration that has a declaring method,
        /// it also records that method's root or roots in parameterMethods, so analyzeModel can
        /// compare the parameter across the override chain.
        /// </summary>
        private void analyzeMethod(AptDeclaration d, VarAssignment fv)
        {
            if (d.getKind() == 99)
            {
                AptMethod m = d.getDeclaringMethod();

                if (m != null)
                {
                    // Only directly overridden methods are checked. If m overrides A and A
                    // overrides nothing, A is added. If m overrides B and B overrides C, nothing
                    // is added for that branch.
                    AptMethod[] om = m.getOverridden();

                    if (om.Length == 0)
                        parameterMethods.add(m);
                    else
                        for (int i = 0; i < om.Length; i++)
                            if (om[i].getOverridden().Length == 0)
                                parameterMethods.add(om[i]);
                }
            }

            d.setAuditData(fv);
        }

        /// <summary>
        /// Must run after the expression visits, since it only reads the two sets and the
        /// VarAssignment data those visits left behind. For each root it walks the root and then
        /// every overrider, applies the compatibility rule, and on a violation reports AuditIET.8,
        /// with detail messages grouped by Enum.
        /// </summary>
        public override void analyzeModel(AptModel model)
        {
            java.util.Iterator it = returnMethods.iterator();

            while (it.hasNext())
            {
                AptMethod m = (AptMethod) it.next();

                AptMethod m0 = m;
                // The loop below runs i from 0 to overriding.Length inclusive while m starts at
                // the root. Iteration 0 checks the root, and iteration i+1 checks overriding[i].
                AptMethod[] overriding = m.getOverriders();

                bool violation = false;
                // Set once a method is seen returning an unclassified or zero value. If a real
                // group appears after that, it counts as a violation.
                bool olseen = false;

                Enum enumeration = null;
                
                for (int i = 0; i <= overriding.Length; i++)
                {
                    VarAssignment av = (VarAssignment) m.getAuditData(java.lang.Class.FromType(typeof(VarAssignment)));

                    if (av != null)
                    {
                        // Worked cases: root returns 0, then an overrider returns bitmask group G.
                        // This gives olseen=true, then G arrives with olseen set, so it is a
                        // violation. With G first and then 0, the else-if sees G geometric and a
                        // zero value, so there is no violation. With G then H, or G then an
                        // unclassified value, there is a violation.
                        if (av.@enum == null || av.@enum == zeroValue)
                            olseen = true;

                        if (av.@enum != enumeration)
                            if (enumeration == null)
                            {
                                if (av.@enum != zeroValue)
                                {
                                    if (olseen)
                                    {
                                        violation = true;
                                        break;
                                    }

                                    // The first real group seen becomes the one every later method
                                    // in the chain must match.
                                    enumeration = av.@enum;
                                }
                            }
                            else if (enumeration == zeroValue && (av.@enum == null || av.@enum.isGeometricProgression()))
                                enumeration = av.@enum;
                            else if (!enumeration.isGeometricProgression() || av.@enum != zeroValue)
                            {
                                violation = true;
                                break;
                            }
                    }

                    // Stops at the last index, so overriding[i] is never read one past the end.
                    if (i == overriding.Length)
                        break;

                    m = overriding[i];
                }

                if (violation)
                {
                    // Detail messages are attached only when the top message is non-null.
                    IAuditMessage im = message(m0, "AuditIET.8", null);

                    if (im != null)
                    {
                        m = m0;
                        // Maps each distinct group to one intermediate message, with zero and
                        // unclassified values sharing the zeroValue key. Every method's accessor
                        // is then listed under its group's message as AuditIET.11.
                        java.util.HashMap emap = new java.util.HashMap();

                        for (int i = 0; i <= overriding.Length; i++)
                        {
                            VarAssignment av = (VarAssignment) m.getAuditData(java.lang.Class.FromType(typeof(VarAssignment)));

                            if (av != null)
                            {
                                IAuditMessage om;

                                if (av.@enum == null || av.@enum == zeroValue)
                                {
                                    om = (IAuditMessage) emap.@get(zeroValue);

                                    if (om == null)
                                    {
                                        om = message(im, m, "AuditIET.9", null);
                                        emap.put(zeroValue, om);
                                    }
                                }
                                else
                                {
                                    om = (IAuditMessage) emap.@get(av.@enum);

                                    if (om == null)
                                    {
                                        // The group message is anchored at the group's first
                                        // constant and names the group through Enum.ToString.
                                        om = message(im, av.@enum.getConstants()[0], "AuditIET.10", new object[] { av.@enum.ToString() });

                                        emap.put(av.@enum, om);
                                    }
                                }

                                if (om != null)
                                    message(om, av.accessor, "AuditIET.11", new object[] { m });
                            }

                            if (i == overriding.Length)
                                break;

                            m = overriding[i];
                        }
                    }
                }
            }

            // Second phase: the same chain walk and compatibility rule, run separately for each
            // parameter position of each root in parameterMethods.
            it = parameterMethods.iterator();

            while (it.hasNext())
            {
                AptMethod m = (AptMethod) it.next();

                AptMethod m0 = m;
                AptMethod[] overriding = m.getOverriders();
                // Parameters come from the root. Each overrider's parameter at the same index pn
                // is read inside the loop through m.getParameters()[pn].
                AptVariable[] parameters = m .getParameters();

                for (int pn = 0; pn < parameters.Length; pn++)
                {
                    bool violation = false;
                    bool olseen = false;

                    Enum enumeration = null;
                    // m was advanced along the chain by the previous parameter's walk, so it is
                    // reset to the root before each position.
                    m = m0;

                    for (int i = 0; i <= overriding.Length; i++)
                    {
                        VarAssignment av = (VarAssignment) m.getParameters()[pn].getAuditData(java.lang.Class.FromType(typeof(VarAssignment)));

                        if (av != null)
                        {
                            if (av.@enum == null || av.@enum == zeroValue)
                                olseen = true;

                            if (av.@enum != enumeration)
                                if (enumeration == null)
                                {
                                    if (av.@enum != zeroValue)
                                    {
                                        if (olseen)
                                        {
                                            violation = true;
                                            break;
                                        }

                                        enumeration = av.@enum;
                                    }
                                } 
                                else if (enumeration == zeroValue && (av.@enum == null || av.@enum.isGeometricProgression()))
                                    enumeration = av.@enum;
                                else if (!enumeration.isGeometricProgression() || av.@enum != zeroValue)
                                {
                                    violation = true;
                                    break;
                                }
                        }

                        if (i == overriding.Length)
                            break;

                        m = overriding[i];
                    }

                    if (violation)
                    {
                        // The top message names the parameter being reported.
                        IAuditMessage im = message(m0, "AuditIET.12", new object[] { parameters[pn] });

                        if (im != null)
                        {
                            m = m0;
                            java.util.HashMap emap = new java.util.HashMap();

                            for (int i = 0; i <= overriding.Length; i++)
                            {
                                VarAssignment av = (VarAssignment) m.getParameters()[pn].getAuditData(java.lang.Class.FromType(typeof(VarAssignment)));

                                if (av != null)
                                {
                                    IAuditMessage om;

                                    if (av.@enum == null || av.@enum == zeroValue)
                                    {
                                        om = (IAuditMessage) emap.@get(zeroValue);

                                        if (om == null)
                                        {
                                            om = message(im, m, "AuditIET.13", null);
                                            emap.put(zeroValue, om);
                                        }
                                    }
                                    else
                                    {
                                        om = (IAuditMessage) emap.@get(av.@enum);

                                        if (om == null)
                                        {
                                            om = message(im, av.@enum.getConstants()[0], "AuditIET.14", new object[] { av.@enum.ToString() });

                                            emap.put(av.@enum, om);
                                        }
                                    }

                                    if (om != null)
                                        message(om, av.accessor, "AuditIET.11", new object[] { m });
                                }

                                if (i == overriding.Length)
                                    break;

                                m = overriding[i];
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A constant is a final static variable of type kind 115 whose initializer is kind 66
        /// (treated as an AptLiteralExpression in GetEnumBitmaskType), or a unary expression
        /// directly wrapping one.
        /// </summary>
        public static bool isEnumConstant(AptVariable v)
        {
            if (v.isFinal() && v.isStatic() && v.getType().getKind() == 115)
            {
                AptExpression vi = v.getInitValue();

                if (vi != null && (vi.getKind() == 66 ||
                    (vi is AptUnaryExpression && ((AptUnaryExpression) vi).getOperand().getKind() == 66)))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Returns null when the expression references nothing or references a declaration that is
        /// not a variable.
        /// </summary>
        public static Enum locateEnum(AptExpression expr)
        {
            AptDeclaration d = expr.getReferencedDeclaration();
            return (d is AptVariable) ? locateEnum((AptVariable) d) : null;
        }

        /// <summary>
        /// Returns the cached group when one is stored, and null for singleValue. Otherwise, for a
        /// kind 100 constant, it scans the declaring class's components for the run of consecutive
        /// constants containing v. A run of two or more becomes a new Enum stored on every member,
        /// so later lookups hit the cache. A run of one marks v with singleValue.
        /// </summary>
        public static Enum locateEnum(AptVariable v)
        {
            Enum e = (Enum) v.getAuditData(java.lang.Class.FromType(typeof(Enum)));

            if (e == singleValue)
                return null;
            
            if (e == null && v.getKind() == 100)
            {
                if (isEnumConstant(v))
                {
                    AptClass c = v.getDeclaringClass();
                    AptDeclaration[] cc = c.getComponents();

                    // ibgn tracks the index of the first constant of the current run, so
                    // when v is reached the run extends back to the start of the consecutive
                    // block.
                    for (int i = 0, ibgn = -1; i < cc.Length; i++)
                    {
                        // Any component that is not a constant breaks the run and resets ibgn.
                        // Example: components [x, B, C, D, m] with B, C and D constants and v = C:
                        // at i=2, ibgn is 1.
                        if (cc[i] is AptVariable && isEnumConstant((AptVariable) cc[i]))
                        {
                            if (ibgn < 0)
                                ibgn = i;
                        }
                        else
                            ibgn = -1;

                        if (cc[i] == v)
                        {
                            // Moves i past v to the end of the run, stopping at the first
                            // non-constant or at cc.Length. In the example above, i ends at 4.
                            do
                            {
                                i++;
                            }
                            while (i < cc.Length && (cc[i] is AptVariable && isEnumConstant((AptVariable) cc[i])));

                            // i - ibgn is the run length. In the example it is 4 - 1 = 3, so B, C
                            // and D form one group.
                            if (i - ibgn > 1)
                            {
                                e = new Enum();

                                for (; ibgn < i; ibgn++)
                                {
                                    cc[ibgn].setAuditData(e);
                                    e.add((AptVariable) cc[ibgn]);
                                }
                            }
                            else
                                v.setAuditData(singleValue);

                            // i has been moved past v, so the scan must end here.
                            break;
                        }
                    }
                }
            }

            return e;
        }

        /// <summary>
        /// Only groups marked as a progression (arithmetic or geometric) count as a sequence type.
        /// Anything else yields null.
        /// </summary>
        private Enum GetEnumSequenceType(AptExpression a)
        {
            Enum r = locateEnum(a);

            if (r != null && r.isProgression())
                return r;

            return null;
        }

        /// <summary>
        /// Recursive classifier for bitmask-style values. A kind 74 reference gives its group if
        /// that group is geometric. A literal 0 gives zeroValue. Kind 83 unwraps a unary operand.
        /// Kind 55 combines both operands. Every other kind gives null.
        /// </summary>
        private Enum GetEnumBitmaskType(AptExpression a)
        {
			switch (a.getKind())
            {
                case 74:
                    {
                        Enum r = locateEnum(a);

                        if (r != null && r.isGeometricProgression())
                            return r;
                    }
                    break;

                case 66:
                    if (((AptLiteralExpression) a).getIntValue() == 0)
                        return zeroValue;
                    break;

                case 83:
                    return GetEnumBitmaskType(((AptUnaryExpression) a).getOperand());
                    
                case 55:
                    {
                        Enum left = GetEnumBitmaskType(((AptBinaryExpression) a).getLeftOperand());
                        Enum right = GetEnumBitmaskType(((AptBinaryExpression) a).getRightOperand());

                        // Equal operands, including both null, pass through unchanged. Example: A
                        // op B with both in group G gives G.
                        if (left == right)
                            return left;

                        // Mixed operands involving a geometric group, such as A from G with X from
                        // H, or A with literal 0, are reported as AuditIET.7 and give null.
                        if ((left != null && left.isGeometricProgression()) ||
                            (right != null && right.isGeometricProgression()))
                            message(a, "AuditIET.7", null);
                    }
                    break;
            }

            return null;
        }

        /// <summary>
        /// Handles each place a value reaches a target: binary expressions involving a variable,
        /// assignments, variable initializers, returns, call arguments and switch selectors. Each
        /// branch uses the same rule. With no stored value, or a stored zeroValue and a new
        /// unclassified or geometric value, the new value is stored. A stored geometric group
        /// followed by zero is accepted. Any other difference is reported as a message pair.
        /// </summary>
        public override void visitExpression(AptExpression expr)
        {
            if (expr is AptBinaryExpression)
            {
                AptExpression left = ((AptBinaryExpression) expr).getLeftOperand();
                AptExpression right = ((AptBinaryExpression) expr).getRightOperand();

                // When both sides are constant, only a kind 55 mix of groups is checked. When only
                // the left is constant, the sides are swapped so the right holds the constant
                // value and the left the target.
                if (left.isConstant())
                {
                    if (right.isConstant())
                    {
                        if (expr.getKind() == 55)
                        {
                            Enum el = GetEnumBitmaskType(left);
                            Enum er = GetEnumBitmaskType(right);

                            if (el != er)
                                if ((el != null && el.isGeometricProgression()) ||
                                    (er != null && er.isGeometricProgression()))
                                    message(expr, "AuditIET.7", null);
                        }
                        
                        return;
                    }

                    AptExpression t = left;
                    left = right;
                    right = t;
                }

                AptType vt = right.getType();
                if (vt != null && vt.getKind() == 115)
                {
                    AptDeclaration d = left.getReferencedDeclaration();

                    if (d != null)
                    {
                        VarAssignment av =
                            (VarAssignment) d.getAuditData(java.lang.Class.FromType(typeof(VarAssignment)));

                        Enum e;

						// Kinds 60 and 61 accept a sequence or bitmask group. Kinds 53 to 55
						// accept only a bitmask group. Any other kind records nothing.
						switch (expr.getKind())
						{
							case 60:
							case 61:
								if ((e = GetEnumSequenceType(right)) == null)
									e = GetEnumBitmaskType(right);

								break;

						    case 55:
						    case 54:
						    case 53:
						        e = GetEnumBitmaskType(right);
						        break;

						    default:
								return;
						}

						// Example: stored zeroValue, new geometric G, so G replaces it. Stored G,
						// new H, so it is reported. Stored G (geometric), new zeroValue, so the
						// else-if condition is false and nothing is reported.
						if (av == null || (av.@enum == zeroValue && (e == null || e.isGeometricProgression())))
							analyzeMethod(d, new VarAssignment(expr, e));
						else if (av.@enum != e && ((av.@enum != null && !av.@enum.isGeometricProgression()) ||
								e != zeroValue))
						{
							// The primary message sits at the stored accessor, unless the new
							// value is unclassified, in which case it sits at the new expression.
							// The other side becomes the secondary message.
							if (e != null)
							{
								IAuditMessage m = message(av.accessor, "AuditIET.1", new object[] { d.getName() });

								if (m != null)
									message(m, expr, "AuditIET.2", null);
							}
							else
							{
								IAuditMessage m = message(expr, "AuditIET.1", new object[] { d.getName() });

								if (m != null)
									message(m, av.accessor, "AuditIET.2", null);
							}
                        }
                    }
                }
            }
            else if (expr is AptAssignmentExpression)
            {
                AptExpression left = ((AptAssignmentExpression) expr).getLeftOperand();
                AptExpression right = ((AptAssignmentExpression) expr).getRightOperand();
                AptType vt = right.getType();

                if (vt != null && vt.getKind() == 115)
                {
                    AptDeclaration d = left.getReferencedDeclaration();

                    if (d != null)
                    {
                        VarAssignment av =
                            (VarAssignment) d.getAuditData(java.lang.Class.FromType(typeof(VarAssignment)));

                        Enum e;

                        // Kind 29 accepts a sequence or bitmask group. Kinds 38 to 40 accept only
                        // a bitmask group. Other assignment kinds are ignored.
                        switch (expr.getKind())
                        {
                            case 29:
                                if ((e = GetEnumSequenceType(right)) == null)
                                    e = GetEnumBitmaskType(right);

                                break;

                            case 38:
                            case 39:
                            case 40:
                                e = GetEnumBitmaskType(right);
                                break;

                            default:
                                return;
                        }

                        if (av == null || (av.@enum == zeroValue && (e == null || e.isGeometricProgression())))
                            analyzeMethod(d, new VarAssignment(expr, e));
                        else if (av.@enum != e && ((av.@enum != null && !av.@enum.isGeometricProgression()) ||
                            e != zeroValue))
                        {
                            if (e != null)
                            {
                                IAuditMessage m = message(av.accessor, "AuditIET.1", new object[] { d.getName() });

                                if (m != null)
                                    message(m, expr, "AuditIET.2", null);
                            }
                            else
                            {
                                IAuditMessage m = message(expr, "AuditIET.1", new object[] { d.getName() });

                                if (m != null)
                                    message(m, av.accessor, "AuditIET.2", null);
                            }
                        }
                    }
                }
            }
            else if (expr.getParent() is AptVariable)
            {
                AptVariable v = (AptVariable) expr.getParent();
                AptType t = expr.getType();
                // Final variables are skipped, which also keeps the constants' own initializers
                // from being recorded as assignments, as are variables declared in interfaces.
                if (!v.isFinal() && !v.getDeclaringClass().isInterface() &&
                    t != null && t.getKind() == 115)
                {
                    VarAssignment av = (VarAssignment) v.getAuditData(java.lang.Class.FromType(typeof(VarAssignment)));

                    Enum e;

                    if ((e = GetEnumSequenceType(expr)) == null)
                        e = GetEnumBitmaskType(expr);

                    if (av == null || (av.@enum == zeroValue && (e == null || e.isGeometricProgression())))
                        analyzeMethod(v, new VarAssignment(expr, e));
                    else if (av.@enum != e && ((av.@enum != null && !av.@enum.isGeometricProgression()) || e != zeroValue))
                    {
                        if (e != null)
                        {
                            IAuditMessage m = message(av.accessor, "AuditIET.1", new object[] { v.getName() });

                            if (m != null)
                                message(m, expr, "AuditIET.2", null);
                        }
                        else
                        {
                            IAuditMessage m = message(expr, "AuditIET.1", new object[] { v.getName() });

                            if (m != null)
                                message(m, av.accessor, "AuditIET.2", null);
                        }
                    }
                }
            }
            else if (expr.getParent() is AptReturnStatement)
            {
                AptType t = expr.getType();

                if (t != null && t.getKind() == 115)
                {
                    Enum e;

                    if ((e = GetEnumSequenceType(expr)) == null)
                        e = GetEnumBitmaskType(expr);
                    
                    AptMethod d = ((AptReturnStatement) expr.getParent()).getDeclaringMethod();

                    if (d != null)
                    {
                        VarAssignment av = (VarAssignment) d.getAuditData(java.lang.Class.FromType(typeof(VarAssignment)));

                        // Returns store their VarAssignment directly instead of going through
                        // analyzeMethod, and register in returnMethods only when the value has a
                        // group.
                        if (av == null || (av.@enum == zeroValue && (e == null || e.isGeometricProgression())))
                        {
                            if (e != null)
                            {
                                AptMethod[] od = d.getOverridden();

                                if (od.Length > 0)
                                {
                                    for (int i = 0; i < od.Length; i++)
                                        if (od[i].getOverridden().Length == 0)
                                            returnMethods.add(od[i]);
                                }
                                else
                                    returnMethods.add(d);
                            }

                            // Stored even when e is null, so an unclassified return becomes the
                            // reference value for later returns from d.
                            d.setAuditData(new VarAssignment(expr, e));
                        }
                        else if (av.@enum != e && ((av.@enum != null && !av.@enum.isGeometricProgression()) || e != zeroValue))
                        {
                            if (e != null)
                            {
                                IAuditMessage m = message(av.accessor, "AuditIET.3", null);

                                if (m != null)
                                    message(m, expr, "AuditIET.4", null);
                            }
                            else
                            {
                                IAuditMessage m = message(expr, "AuditIET.3", null);

                                if (m != null)
                                    message(m, av.accessor, "AuditIET.4", null);
                            }
                        }
                    }
                }
            }
            else if (expr is AptMethodCallExpression)
            {
                // Each argument of kind 115 type is compared with the matching parameter's stored
                // classification. Methods that cannot be resolved are skipped.
                AptMethod d = ((AptMethodCallExpression) expr).getMethod();

                if (d != null)
                {
                    AptExpression[] cv = ((AptMethodCallExpression) expr).getArguments();
                    AptVariable[] fv = d.getParameters();

                    for (int i = 0; i < cv.Length; i++)
                    {
                        AptType t = cv[i].getType();

                        if (t != null && t.getKind() == 115)
                        {
                            Enum e;

                            if ((e = GetEnumSequenceType(cv[i])) == null)
                                e = GetEnumBitmaskType(cv[i]);

                            // Arguments beyond the last parameter are all checked against the last
                            // parameter.
                            AptVariable fp = fv[Math.Min(i, fv.Length - 1)];
                            VarAssignment av = (VarAssignment) fp.getAuditData(java.lang.Class.FromType(typeof(VarAssignment)));

                            if (av == null || (av.@enum == zeroValue && (e == null || e.isGeometricProgression())))
                                analyzeMethod(fp, new VarAssignment(expr, e));
                            else if (av.@enum != e && ((av.@enum != null && !av.@enum.isGeometricProgression()) ||
                                e != zeroValue))
                            {
                                if (e != null)
                                {
                                    IAuditMessage m = message(av.accessor, "AuditIET.5", new object[] { fp.getName() });

                                    if (m != null)
                                        message(m, expr, "AuditIET.6", null);
                                }
                                else
                                {
                                    IAuditMessage m = message(expr, "AuditIET.5", new object[] { fp.getName() });

                                    if (m != null)
                                        message(m, av.accessor, "AuditIET.6", null);
                                }
                            }
                        }
                    }
                }
            }
            else if (expr.getParent() is AptSwitchStatement)
            {
                // For a switch selector, the first case label whose condition is a sequence group
                // decides the classification and ends the visit.
                AptType t = expr.getType();

                if (t != null && t.getKind() == 115)
                {
                    AptDeclaration d = expr.getReferencedDeclaration();
                    if (d != null)
                    {
                        VarAssignment av = (VarAssignment) d.getAuditData(java.lang.Class.FromType(typeof(VarAssignment)));
                        AptCaseLabel[] cl = ((AptSwitchStatement) expr.getParent()).getCaseLabels();
                        
                        for (int i = 0; i < cl.Length; i++)
                        {
                            Enum e = GetEnumSequenceType(cl[i].getCondition());
                            
                            if (e != null)
                            {
                                // e is never null here, so only the zeroValue upgrade needs the
                                // geometric check.
                                if (av == null || (av.@enum == zeroValue && e.isGeometricProgression()))
                                    analyzeMethod(d, new VarAssignment(expr, e));
                                else if (av.@enum != e)
                                {
                                    IAuditMessage m = message(av.accessor, "AuditIET.1", new object[] { d.getName() });

                                    if (m != null)
                                        message(m, expr, "AuditIET.2", null);
                                }

                                return;
                            }
                        }

                        // When no case label gives a group, the selector counts as unclassified.
                        // It is stored if nothing was stored yet, and reported if a real group was
                        // stored.
                        if (av == null)
                            analyzeMethod(d, new VarAssignment(expr, null));
                        else if (av.@enum != null && av.@enum != zeroValue)
                        {
                            IAuditMessage m = message(expr, "AuditIET.1", new object[] { d.getName() });

                            if (m != null)
                                message(m, av.accessor, "AuditIET.2", null);
                        }
                    }
                }
            }
        }

        public partial class Enum : AptAuditData
        {
            private int ihash;
            private java.util.ArrayList myList;
            private AptVariable[] myVarsArray;

            /// <summary>
            /// Built from myList on the first call and returned from the cache afterwards.
            /// </summary>
            public override AptVariable[] getConstants()
            {
                if (myVarsArray == null)
                    myVarsArray = (AptVariable[]) myList.toArray(new AptVariable[myList.size()]);
				
                return myVarsArray;
            }

            private bool myIsArithmeticalProgression;

            public override bool isArithmeticalProgression()
            {
                return myIsArithmeticalProgression;
            }

            private bool myIsGeometricProgression;

            public override bool isGeometricProgression()
            {
                return myIsGeometricProgression;
            }

            /// <summary>
            /// True when either progression flag is set. GetEnumSequenceType uses this test.
            /// </summary>
            public override bool isProgression()
            {
                return myIsArithmeticalProgression | myIsGeometricProgression;
            }

            /// <summary>
            /// Returns the high bound of the expression's integral domain when that domain is a
            /// single constant, and 0 otherwise.
            /// </summary>
            public override int getValue(AptExpression expr)
            {
                AptIntegralDomain v = expr.getDomain().asIntegral();
                if (v != null && v.isConstant())
                    return (int) v.getHighValue();

                return 0;
            }

            /// <summary>
            /// Lists at most three names. For example, A, B, C, D gives "(A,B,C,...)" and A, B
            /// gives "(A,B)".
            /// </summary>
            public override string ToString()
            {
                AptVariable[] cv = getConstants();
                int n = cv.Length <= 3 ? cv.Length : 3;
                java.lang.StringBuffer sb = new java.lang.StringBuffer();

                char brace = '(';

                for (int i = 0; i < n; i++)
                {
                    sb.append(brace);
                    sb.append(cv[i].getName());

                    brace = ',';
                }

                if (cv.Length > 3)
                    sb.append(",...)");
                else
                    sb.append(")");

                return sb.ToString();
            }

            /// <summary>
            /// Both progression flags start true.
            /// </summary>
            public Enum()
            {
                myList = new SafeArrayList();
                myIsArithmeticalProgression = true;
                myIsGeometricProgression = true;
            }
        }

        /// <summary>
        /// Pairs the expression where a target first received a value with that value's group,
        /// where a null group means unclassified. The accessor is where related reports are
        /// anchored.
        /// </summary>
        public class VarAssignment : AptAuditData
        {
            public AptObject accessor;
            public Enum @enum;

            public VarAssignment(AptObject accessor, Enum @enum)
            {
                this.accessor = accessor;
                this.@enum = @enum;
            }
        }
    }
}
