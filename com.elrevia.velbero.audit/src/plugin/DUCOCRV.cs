/*
 * Reports a downcast that contradicts an earlier type-code check. Starting from an explicit cast
 * to a class, it climbs the parents looking for an if whose then branch holds the cast and whose
 * condition compares a constant with a call on the cast operand, or for a switch group whose case
 * labels are such constants. getQualificator searches the overriders of the called method for one
 * whose return expression is that very constant; its declaring class is the class the check
 * implies. Example: in if (s.kind() == CIRCLE) { (Square)s }, with Circle.kind returning CIRCLE
 * and Circle not derived from Square, the cast is reported.
 */
using System;
using System.Security;
using System.Xml.Serialization;
using com.ms.vjsharp.lang;
using com.ms.vjsharp.util;
using com.ms.vjsharp.util.zip;
using System.Runtime.CompilerServices;

namespace com.elrevia.velbero.audit.plugin
{
    using AptBinaryExpression = com.elrevia.velbero.apt.AptBinaryExpression;
    using AptCaseLabel = com.elrevia.velbero.apt.AptCaseLabel;
    using AptCastExpression = com.elrevia.velbero.apt.AptCastExpression;
    using AptClass = com.elrevia.velbero.apt.AptClass;
    using AptDeclaration = com.elrevia.velbero.apt.AptDeclaration;
    using AptExpression = com.elrevia.velbero.apt.AptExpression;
    using AptIfStatement = com.elrevia.velbero.apt.AptIfStatement;
    using AptMethod = com.elrevia.velbero.apt.AptMethod;
    using AptMethodCallExpression = com.elrevia.velbero.apt.AptMethodCallExpression;
    using AptObject = com.elrevia.velbero.apt.AptObject;
    using AptSwitchGroup = com.elrevia.velbero.apt.AptSwitchGroup;
    using AptSwitchStatement = com.elrevia.velbero.apt.AptSwitchStatement;
    using IAuditMessage = com.elrevia.velbero.core.audit.IAuditMessage;
    using AuditRuleImpl = com.elrevia.velbero.audit.impl.AuditRuleImpl;
    public class DUCOCRV : com.elrevia.velbero.audit.impl.AuditRuleImpl
    {
        public DUCOCRV() : base(2)
        {
        }
        /// <summary>Returns return value declaration of the return statement of a method.</summary>
        /// <remarks>Returns return value declaration of the return statement of a method. If the returned expression is not a constant, null is returned.</remarks>
        private AptDeclaration returnsDeclaration(AptMethod method)
        {
            // Only a constant returned expression yields a declaration, so overriders with
            // computed results never match.
            com.elrevia.velbero.apt.AptExpression retExpr = Util.getReturnExpression(method);
            if (retExpr != null && retExpr.isConstant())
            {
                return retExpr.getReferencedDeclaration();
            }
            else
            {
                return null;
            }
        }
        /// <summary>Tries to find qualificator of an expression.</summary>
        /// <remarks>Tries to find qualificator of an expression. A qualificator is an method callable on the expression and returning a value of a given constant.</remarks>
        private AptClass getQualificator(AptExpression qualifier, AptExpression expr, AptDeclaration enumConstant)
        {
            DUCOCRV ducocrv = this;
            AptMethod method = null;
            if (qualifier is AptMethodCallExpression)
            {
                AptMethodCallExpression method_call = (AptMethodCallExpression)qualifier;
                // The call must be made on the cast operand itself; a call on anything else gives
                // no class.
                if (!expr.Equals(method_call.getTarget()))
                {
                    return null;
                }
                method = method_call.getMethod();
                if (method != null)
                {
                    // Only overriders are checked, from last to first, and the first whose
                    // returned declaration is the constant decides the class; the called method
                    // itself is not examined.
                    AptMethod[] overriders = method.getOverriders();
                    // check overriders first
                    for (int len = overriders.Length, i = len; --i >= 0; )
                    {
                        AptDeclaration decl = ducocrv.returnsDeclaration(overriders[i]);
                        if (decl == enumConstant)
                        {
                            return overriders[i].getDeclaringClass();
                        }
                    }
                }
            }
            return null;
        }
        public override void visitCastExpression(AptCastExpression expr)
        {
            DUCOCRV ducocrv = this;
            if (expr.isImplicitCast())
            {
                return;
            }
            AptExpression operand = expr.getOperand();
            AptClass castClass = expr.getType().getReferencedClass();
            if (castClass == null)
            {
                return;
            }
            AptObject node = expr;
            AptObject prev = node;
            // prev is the child the walk came from, which tells whether the cast lies in the then
            // branch.
            while ((node = node.getParent()) != null)
            {
                if (node is AptIfStatement)
                {
                    AptIfStatement ifStmt = (AptIfStatement)node;
                    if (prev == ifStmt.getThenStatement())
                    {
                        // OK in the then branch
                        AptExpression cond = ifStmt.getCondition();
                        // Only conditions of this one binary kind are examined; any other
                        // condition leaves the if ignored and the walk goes on upward.
                        if (((AptObject)cond).getKind() == AptObject.EQ_EXPRESSION)
                        {
                            AptBinaryExpression binexpr = (AptBinaryExpression)cond;
                            AptExpression left = binexpr.getLeftOperand();
                            AptExpression right = binexpr.getRightOperand();
                            AptDeclaration enumConst;
                            AptExpression qualExpr;
                            // When the left side is not constant, the right side is taken as the
                            // constant without checking it, and a null declaration skips the if.
                            if (left.isConstant())
                            {
                                // left is constant, right is expression
                                enumConst = left.getReferencedDeclaration();
                                qualExpr = right;
                            }
                            else
                            {
                                // vice versa
                                enumConst = right.getReferencedDeclaration();
                                qualExpr = left;
                            }
                            if (enumConst != null)
                            {
                                AptClass qualClass = ducocrv.getQualificator(qualExpr, operand, enumConst);
                                // If the implied class derives from the cast class the check
                                // agrees with the cast, and the walk continues outward.
                                if (qualClass != null && !qualClass.isDerivedFrom(castClass))
                                {
                                    IAuditMessage msg = ducocrv.message(expr, "AuditDUCOCRV.1", new Object[] { castClass });
                                    if (msg != null)
                                    {
                                        ducocrv.message(msg, ifStmt, "AuditDUCOCRV.2", new Object[] { qualClass });
                                    }
                                    // Stops after the first report, so outer checks are not
                                    // examined.
                                    return;
                                }
                            }
                        }
                    }
                }
                else
                    if (node is AptSwitchGroup)
                    {
                        AptSwitchGroup switchGroup = (AptSwitchGroup)node;
                        // The group's parent is taken to be the switch statement that supplies the
                        // selector.
                        AptExpression switchSelector = ((AptSwitchStatement)((AptObject)switchGroup).getParent()).getSelector();
                        AptClass qualClass = null;
                        AptCaseLabel[] caseLabels = switchGroup.getCaseLabels();
                        AptExpression caseLabel = null;
                        // Every non-default label must map to an overrider class not derived from
                        // the cast class; one failing label returns without a report, and the last
                        // matching label is the one cited.
                        for (int cln = caseLabels.Length, cli = 0; cli < cln; ++cli)
                        {
                            AptExpression label = caseLabels[cli].getCondition();
                            // null for default label
                            if (label != null)
                            {
                                AptDeclaration label_decl = label.getReferencedDeclaration();
                                if (label_decl != null)
                                {
                                    qualClass = ducocrv.getQualificator(switchSelector, operand, label_decl);
                                    if (qualClass == null || qualClass.isDerivedFrom(castClass))
                                    {
                                        // can't access method or is descendant
                                        return;
                                    }
                                    caseLabel = label;
                                }
                                else
                                {
                                    // A label that refers to no declaration ends the search
                                    // without a report.
                                    return;
                                }
                            }
                        }
                        // qualClass stays null when the group has only a default label, so the
                        // walk continues upward.
                        if (qualClass != null)
                        {
                            IAuditMessage msg = ducocrv.message(expr, "AuditDUCOCRV.1", new Object[] { castClass });
                            if (msg != null)
                            {
                                ducocrv.message(msg, caseLabel, "AuditDUCOCRV.2", new Object[] { qualClass });
                            }
                            return;
                        }
                    }
                prev = node;
            }
        }
    }
}
