/*
 * Reports names that hide other names. Local variables and parameters named like a field of their
 * class or of an enclosing class are reported, as are fields named like a field of an enclosing
 * class or like an accessible superclass field. It also reports methods whose signature matches an
 * accessible static superclass method, and template parameters that repeat one of an enclosing
 * class. Field shadowing by variables takes three steps: visitVariable tags the variable and the
 * field with ShadowingVariable and ShadowedField audit data, visitVariableAccessExpression records
 * reads, writes and the method of the field's last use, and analyzeVariable finally decides
 * whether to report. The other checks report directly from visitClass and visitMethod.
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
    using AptClass = com.elrevia.velbero.apt.AptClass;
    using AptDeclaration = com.elrevia.velbero.apt.AptDeclaration;
    using AptMethod = com.elrevia.velbero.apt.AptMethod;
    using AptObject = com.elrevia.velbero.apt.AptObject;
    using AptTemplateParameter = com.elrevia.velbero.apt.AptTemplateParameter;
    using AptVariable = com.elrevia.velbero.apt.AptVariable;
    using AptVariableAccessExpression = com.elrevia.velbero.apt.AptVariableAccessExpression;
    using IAuditMessage = com.elrevia.velbero.core.audit.IAuditMessage;
    using AuditRuleImpl = com.elrevia.velbero.audit.impl.AuditRuleImpl;
    using IParameterRegistry = com.elrevia.velbero.core.IParameterRegistry;
    public class DIH : com.elrevia.velbero.audit.impl.AuditRuleImpl
    {
        /// <summary>
        /// Set from the "inherited" parameter, default true, and passed to findField so that
        /// inherited fields of each enclosing class also count as shadowed.
        /// </summary>
        private bool includeInherited;
        public DIH() : base(6)
        {
        }
        /* package */
        public class ShadowingVariable : com.elrevia.velbero.apt.AptAuditData
        {
            /* package */
            public bool used = false;
            /* package */
            public bool assigned = false;
            /* package */
            public DIH.ShadowedField shadowedField;
            /* package */
            public ShadowingVariable(DIH.ShadowedField shadowedField)
            {
                // The same ShadowedField object is shared by every variable that shadows one
                // field, because visitVariable reuses the field's existing audit data.
                this.shadowedField = shadowedField;
            }
        }
        /* package */
        public class ShadowedField : com.elrevia.velbero.apt.AptAuditData
        {
            /* package */
            public AptVariable field;
            /* package */
            public AptMethod usedIn = null;
            /* package */
            public ShadowedField(AptVariable field)
            {
                // Keeps one field's usage state; usedIn starts null and is overwritten by each
                // access to the field, so it ends as the method of the last visited access rather
                // than a set of methods.
                this.field = field;
            }
        }
        public override void setParameters(IParameterRegistry registry)
        {
            // A missing parameter keeps the default true, so inherited fields are searched unless
            // this is turned off.
            includeInherited = registry.getBooleanValue("inherited", true);
        }
        /// <summary>
        /// Only updates audit data that visitVariable attached; an access visited before its
        /// variable's declaration finds no data and is not counted.
        /// </summary>
        public override void visitVariableAccessExpression(AptVariableAccessExpression expr)
        {
            AptVariable refer = expr.getReferencedVariable();
            if (refer != null)
            {
                DIH.ShadowingVariable sv = (DIH.ShadowingVariable)refer.getAuditData(java.lang.Class.FromType(typeof(DIH.ShadowingVariable)));
                if (sv != null)
                {
                    // An lvalue access marks the variable as assigned, which is what makes a
                    // shadowing parameter reportable; any other access only marks it used.
                    if (expr.isLValue())
                        sv.assigned = true;
                    else
                        sv.used = true;
                }
                // Any access to the field itself, read or write, replaces usedIn with the method
                // containing this access.
                DIH.ShadowedField sf = (DIH.ShadowedField)refer.getAuditData(java.lang.Class.FromType(typeof(DIH.ShadowedField)));
                if (sf != null)
                    sf.usedIn = expr.getDeclaringMethod();
            }
        }
        // rules methods
        public override void visitVariable(AptVariable var)
        {
            // only take care about declarations inside methods
            if (var.isLocalVariable() || var.isFormalParameter())
            {
                // Walks outward from the declaring class through enclosing classes and stops at
                // the first class with a same-named field, so the nearest field is the one
                // recorded.
                for (AptClass c = var.getDeclaringClass(); c != null; c = c.getDeclaringClass())
                {
                    AptVariable field = c.findField(var.getName(), includeInherited);
                    // If the nearest matching field is an instance field and the variable sits in
                    // a static method, the whole method returns, so outer classes are not searched
                    // further.
                    if (field != null)
                    {
                        // ignore this field when field is not static but variable is (weird but hey)
                        if (var.getDeclaringMethod() != null && var.getDeclaringMethod().isStatic() && !field.isStatic())
                            return;
                        // Reusing an existing ShadowedField keeps one shared usedIn for all
                        // variables that shadow this field.
                        DIH.ShadowedField sf = (DIH.ShadowedField)field.getAuditData(java.lang.Class.FromType(typeof(DIH.ShadowedField)));
                        if (sf == null)
                        {
                            sf = new DIH.ShadowedField(field);
                            field.setAuditData(sf);
                        }
                        // Only this tag lets analyzeVariable report the variable later; each
                        // variable gets at most one, since the loop breaks after the first match.
                        var.setAuditData(new DIH.ShadowingVariable(sf));
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Runs the superclass checks first, then compares every component with the fields of
        /// enclosing classes, then the template parameters with those of enclosing classes.
        /// </summary>
        public override void visitClass(AptClass cls)
        {
            DIH dih = this;
            dih.checkHiddenFields(cls);
            dih.checkHiddenMethods(cls);
            AptVariable[] fields = cls.getComponents();
            AptVariable outerField;
            AptClass c;
            IAuditMessage msg;
            for (int fLen = fields.Length, i = 0; i < fLen; ++i)
            {
                c = cls;
                // iterate over enclosing classes
                while ((c = c.getDeclaringClass()) != null)
                {
                    outerField = c.findField(fields[i].getName(), includeInherited);
                    if (outerField != null)
                    {
                        // message may return null; the secondary message on the outer field is
                        // attached only when the primary one exists.
                        msg = this.message(fields[i], "AuditDIH.3", new Object[] { fields[i], c });
                        if (msg != null)
                            this.message(msg, outerField, "AuditDIH.4", new Object[] { outerField, cls });
                        // Leaves the while loop, so each field is reported against its nearest
                        // enclosing class with a match only.
                        break;
                    }
                }
            }
            // template parameters
            AptTemplateParameter[] parameters = cls.getTemplateParameters();
            // Unlike the field loop, the break on a match ends only the inner for loop, so the
            // while keeps climbing: in A<T>.B<T>.C<T>, C's T is reported against both B and A.
            for (int pLen = parameters.Length, i = 0; i < pLen; ++i)
            {
                c = cls;
                // iterate over enclosing classes
                while ((c = c.getDeclaringClass()) != null)
                {
                    AptTemplateParameter[] p2 = c.getTemplateParameters();
                    for (int p2Len = p2.Length, j = 0; j < p2Len; ++j)
                    {
                        if (p2[j].getName().Equals(parameters[i].getName()))
                        {
                            msg = this.message(parameters[i], "AuditDIH.10", new Object[] { parameters[i], c });
                            if (msg != null)
                                this.message(msg, p2[j], "AuditDIH.11", new Object[] { p2[j], cls });
                            break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// The walk starts at the method's own declaring class, so a method template parameter that
        /// repeats one of its class is reported; each enclosing class with a match yields its own
        /// message.
        /// </summary>
        public override void visitMethod(AptMethod method)
        {
            AptTemplateParameter[] parameters = method.getTemplateParameters();
            for (int pLen = parameters.Length, i = 0; i < pLen; ++i)
            {
                for (AptClass c = method.getDeclaringClass(); c != null; c = c.getDeclaringClass())
                {
                    AptTemplateParameter[] p2 = c.getTemplateParameters();
                    for (int p2Len = p2.Length, j = 0; j < p2Len; ++j)
                    {
                        if (p2[j].getName().Equals(parameters[i].getName()))
                        {
                            IAuditMessage msg = this.message(parameters[i], "AuditDIH.10", new Object[] { parameters[i], c });
                            if (msg != null)
                                this.message(msg, p2[j], "AuditDIH.12", new Object[] { p2[j], method });
                            break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// For each direct superclass, looks up every field of the subclass by name and reports it
        /// when that superclass member is accessible from the subclass; a field hiding fields in
        /// two superclasses is reported twice.
        /// </summary>
        private void checkHiddenFields(AptClass subclass)
        {
            AptClass[] superClasses = subclass.getSuperClass();
            for (int slen = superClasses.Length, sind = 0; sind < slen; ++sind)
            {
                AptVariable[] fields = subclass.getFields();
                for (int flen = fields.Length, find = 0; find < flen; ++find)
                {
                    // Passes true rather than includeInherited, so a field declared several levels
                    // above the superclass still counts.
                    AptVariable superField = superClasses[sind].findField(((AptDeclaration)fields[find]).getName(), true);
                    if (superField != null && subclass.isSuperclassMemberAccessible((AptDeclaration)superField))
                    {
                        IAuditMessage msg = this.message(fields[find], "AuditDIH.6", new Object[] { fields[find], superField.getDeclaringClass() });
                        if (msg != null)
                            this.message(msg, superField, "AuditDIH.7", new Object[] { superField, fields[find].getDeclaringClass() });
                    }
                }
            }
        }
        // also reports methods that hide static methods of a superclass
        private void checkHiddenMethods(AptClass subclass)
        {
            // Matches by full signature, and only static superclass methods are reported;
            // overriding an instance method produces nothing here.
            AptClass[] superClasses = subclass.getSuperClass();
            for (int slen = superClasses.Length, sind = 0; sind < slen; ++sind)
            {
                AptMethod[] methods = subclass.getMethods();
                for (int flen = methods.Length, find = 0; find < flen; ++find)
                {
                    AptMethod superMethod = superClasses[sind].findMethod(methods[find].getSignature(), true);
                    if (superMethod != null && superMethod.isStatic() && subclass.isSuperclassMemberAccessible((AptDeclaration)superMethod))
                    {
                        IAuditMessage msg = this.message(methods[find], "AuditDIH.8", new Object[] { methods[find], superMethod.getDeclaringClass() });
                        if (msg != null)
                            this.message(msg, superMethod, "AuditDIH.9", new Object[] { superMethod, subclass });
                    }
                }
            }
        }
        /// <summary>
        /// A shadowing local variable is reported when the field's last recorded use lies in
        /// another method than the variable, including when usedIn is null because the field was
        /// never accessed. A shadowing parameter is reported only when it was assigned: a parameter
        /// x hiding field x that is only read yields no message.
        /// </summary>
        public override void analyzeVariable(AptVariable var)
        {
            // analyze only local variables
            DIH.ShadowingVariable sv = (DIH.ShadowingVariable)var.getAuditData(java.lang.Class.FromType(typeof(DIH.ShadowingVariable)));
            if (sv != null)
            {
                IAuditMessage msg = null;
                if (var.isLocalVariable() && sv.shadowedField.usedIn != var.getDeclaringMethod())
                    msg = message(var, "AuditDIH.1", new Object[] { var.getName(), sv.shadowedField.field });
                else
                    if (var.isFormalParameter() && sv.assigned)
                        msg = message(var, "AuditDIH.2", new Object[] { var.getName(), sv.shadowedField.field });
                if (msg != null)
                    message(msg, sv.shadowedField.field, "AuditDIH.5", new Object[] { sv.shadowedField.field });
            }
        }
    }
}
