/*
 * Suggests making fields and methods private when only their own class uses them, and offers an
 * automatic modifier change. Visitors tag each accessed declaration, and the template it refers
 * to, with AnyAccess. They add ExternalAccess when the access sits in a class other than the
 * declaration's. The analyze methods report members tagged AnyAccess but not ExternalAccess, and
 * setParameters decides which access levels are candidates.
 */
using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.core;
using com.elrevia.velbero.core.audit;
using com.elrevia.velbero.core.misc.audit;

namespace com.elrevia.velbero.audit.plugin
{
    public class MCP : AuditRuleImpl
    {
        public MCP() : base(EXPRESSION_GRP | DECLARATION_GRP)
        { }

        public override void setParameters(IParameterRegistry registry)
        {
            // By default only internal members are candidates; protected and public ones are
            // considered only when enabled.
            allowInternal = registry.getBooleanValue("Allow internal", true);
            allowProtected = registry.getBooleanValue("Allow protected", false);
            allowPublic = registry.getBooleanValue("Allow public", false);
        }

        private bool allowAccess(AptDeclaration decl)
        {
            // A member is a candidate when one enabled level matches its own access.
            return (allowInternal && decl.isInternal()) || (allowProtected && decl.isProtected())
                || (allowPublic && decl.isPublic());
        }

        private static readonly MCP.AnyAccess anyAccessFlag = new AnyAccess();

        private static readonly MCP.ExternalAccess externalAccessFlag = new ExternalAccess();

        private class AnyAccess : AptAuditData
        { }

        private class ExternalAccess : AptAuditData
        { }

        private bool allowInternal;
        private bool allowPublic;
        private bool allowProtected;

        public override void visitAccessExpression(AptAccessExpression expr)
        {
            AptDeclaration decl = expr.getReferencedDeclaration();
            if (decl == null)
                return;
            setDeclarationFlag(decl, expr);
            if (decl is AptTemplate)
                setDeclarationFlag(((AptTemplate)decl).getReferencedTemplate(), expr);
        }

        private void setDeclarationFlag(AptDeclaration decl, AptAccessExpression expr)
        {
            if (decl == null)
                return;
            // Each tag is set only when absent; both are shared singletons, so only their presence
            // matters.
            if (decl.getAuditData(java.lang.Class.FromType(typeof(MCP.AnyAccess))) == null)
                decl.setAuditData(anyAccessFlag);
            // The comparison is by reference with the class holding the access, so any access from
            // another class, a derived one included, marks the member external.
            if (decl.getAuditData(java.lang.Class.FromType(typeof(MCP.ExternalAccess))) == null && decl.getDeclaringClass() != ((AptObject)expr).getDeclaringClass())
                decl.setAuditData(externalAccessFlag);
        }

        public override void analyzeVariable(AptVariable var)
        {
            if (!var.isObjectField() || !allowAccess(var))
                return; // Not candidate
            if (var.getAuditData(java.lang.Class.FromType(typeof(MCP.ExternalAccess))) != null)
                return; // Has external access
            if (var.getAuditData(java.lang.Class.FromType(typeof(MCP.AnyAccess))) == null)
                return; // Has no access
            autoFix(var, message(var, "AuditMCP.2", new Object[] { var })); 
        }

        public override void analyzeMethod(AptMethod method)
        {
            // Methods that override or are overridden, and main methods, are not reported.
            if (!allowAccess(method) || method.getOverridden().Length > 0 || method.getOverriders().Length > 0
                || Util.isMainMethod(method))
                return;
            if (method.getAuditData(java.lang.Class.FromType(typeof(MCP.ExternalAccess))) != null)
                return; // Has external access
            if (method.getAuditData(java.lang.Class.FromType(typeof(MCP.AnyAccess))) == null)
                return; // Has no access
            autoFix(method, message(method, "AuditMCP.1", new Object[] { method})); 
        }

        private void autoFix(AptDeclaration member, IAuditMessage m)
        {
            if (member is AptVariable)
            {
                AptVariable var = (AptVariable)member;
                // A field declared together with others, as in int a, b;, gets the message but no
                // fix, since changing the modifiers would affect every variable in that
                // declaration.
                if (!var.isSingleDeclaration())
                    return;
                RefactoringAutofixFactory.changeModifiers(m, getAutoFixName(m), var, AptModifier.PUBLIC | AptModifier.PROTECTED | AptModifier.INTERNAL, AptModifier.PRIVATE);
            }
            else
                RefactoringAutofixFactory.changeModifiers(m, getAutoFixName(m), member, AptModifier.PUBLIC | AptModifier.PROTECTED | AptModifier.INTERNAL, AptModifier.PRIVATE);
        }

    }
}
