/*
 * Finds calls whose arguments seem to be passed in swapped parameter positions. While the tree is
 * visited, each call to a resolved method records its argument variable names and its position.
 * They go into a MethodInvocations list kept as audit data on the called method, and on its
 * template if it has one. analyzeMethod then runs once per root method of an override hierarchy.
 * It feeds the calls of the root and of every overrider through checkInvocations with one shared
 * name-to-position map, so a variable passed at different positions anywhere in the hierarchy is
 * flagged.
 */
using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.core.audit;
using com.elrevia.velbero.util;

namespace com.elrevia.velbero.audit.plugin
{
    public class MAP : AuditRuleImpl
    {
        public MAP() : base(EXPRESSION_GRP | DECLARATION_GRP)
        { }

        public override void visitMethodCallExpression(AptMethodCallExpression call)
        {
            AptMethod met = call.getMethod();
            if (met != null)
            {
                MAP.MethodInvocations inv;
                AptExpression[] arg = call.getArguments();
                // Slots stay null for arguments that are not plain variable accesses or whose
                // variable is unresolved, and checkInvocations skips null slots, so f(x + 1, y) is
                // checked only for y.
                String[] argNames = new String[arg.Length];
                for (int i = 0; i < arg.Length; i++)
                    if (arg[i] is AptVariableAccessExpression)
                    {
                        AptVariable av = ((AptVariableAccessExpression)arg[i]).getReferencedVariable();
                        if (av != null)
                            argNames[i] = av.getName();
                    }
                // The list is fetched by its class, created on the first recorded call and then
                // shared by all later calls to the same method.
                inv = (MethodInvocations)met.getAuditData(java.lang.Class.FromType(typeof(MAP.MethodInvocations)));
                if (inv == null)
                {
                    inv = new MAP.MethodInvocations();
                    met.setAuditData(inv);
                }
                inv.calls.add(new MAP.CallSignature(call.getPosition(), argNames));
                // Unroll template, to make this analysis handle overloading for outers
                if (met.getReferencedTemplate() is AptMethod)
                {
                    // The same names and position also go onto the template, so calls through
                    // different instantiations end up in one list.
                    met = (AptMethod)met.getReferencedTemplate();
                    inv = (MethodInvocations)met.getAuditData(java.lang.Class.FromType(typeof(MAP.MethodInvocations)));
                    if (inv == null)
                    {
                        inv = new MAP.MethodInvocations();
                        met.setAuditData(inv);
                    }
                    inv.calls.add(new MAP.CallSignature(call.getPosition(), argNames));
                }
            }
        }

        /// <summary>
        /// Checks the recorded calls of one method and returns the hierarchy's message, creating it
        /// with AuditMAP.1 only at the first finding. parameterMap outlives a single call and maps
        /// each variable name to a chain of ParameterPosition entries, which lets one call be
        /// compared with another.
        /// </summary>
        private IAuditMessage checkInvocations(AptMethod method, java.util.HashMap parameterMap, IAuditMessage msg)
        {
            MethodInvocations invocs = (MethodInvocations)method.getAuditData(java.lang.Class.FromType(typeof(MethodInvocations)));
            AptVariable[] param = method.getParameters();
            if (invocs == null)
                return msg;
            for (int i = 0, n = invocs.calls.size(); i < n; i++)
            {
                CallSignature call = (CallSignature)invocs.calls.get(i);
                for (int j = 0; j < call.argNames.Length; j++)
                {
                    String currentName = call.argNames[j];
                    // Arguments beyond the parameter list have no parameter to compare with and
                    // are skipped.
                    if (currentName != null && j < param.Length)
                    {
                        // Within one call, an argument named like a different parameter k is
                        // reported when parameter j's type is assignable to parameter k's type,
                        // e.g. f(int a, int b) called as f(b, a); the break keeps it to one report
                        // per argument per call.
                        for (int k = 0; k < param.Length; k++)
                            if (k != j && currentName.Equals(param[k].getName()) && param[j].getType().isAssignableTo(param[k].getType()))
                            {
                                if (msg == null)
                                    msg = message(method, "AuditMAP.1", null);
                                if (msg != null)
                                {
                                    message(msg, call.pos, "AuditMAP.2", new Object[] { currentName });
                                    break;
                                }
                            }
                        ParameterPosition p = (ParameterPosition)parameterMap.get(currentName);
                        if (p != null)
                        {
                            ParameterPosition pp = p;
                            while (pp != null && pp.index != j)
                                pp = pp.next;
                            // Trace: f(a, b) records a at 0 and b at 1. A later f(b, a) finds b's
                            // chain holding only index 1 from another call, so if parameter 0's
                            // type is assignable to parameter 1's, both calls are reported with
                            // one-based positions 1 and 2.
                            if (pp == null)
                                if (p.call == call.pos)
                                    p.next = new MAP.ParameterPosition(j, call.pos, p.next);
                                else if (param[j].getType().isAssignableTo(param[p.index].getType()))
                                {
                                    if (msg == null)
                                        msg = message(method, "AuditMAP.1", null);
                                    if (msg != null)
                                    {
                                        message(msg, call.pos, "AuditMAP.3", new Object[] { currentName, new java.lang.Integer(j + 1) });
                                        message(msg, p.call, "AuditMAP.3", new Object[] { currentName, new java.lang.Integer(p.index + 1) });
                                    }
                                }
                        }
                        else
                            parameterMap.put(currentName, new MAP.ParameterPosition(j, call.pos, null));
                    }
                }
            }
            return msg;
        }

        public override void analyzeMethod(AptMethod method)
        {
            // Only methods that override nothing are analyzed, so each hierarchy is checked once
            // from its root.
            if (method.getOverridden().Length > 0)
                return;
            AptVariable[] param = method.getParameters();
            AptMethod[] others = null;
            others = method.getOverridersClosure();
            java.util.HashMap parameterMap = new java.util.HashMap();

            // Reads only data left by visitMethodCallExpression, so the calls must have been
            // visited first.
            IAuditMessage msg = checkInvocations(method, parameterMap, null);
            for (int i = 0; i < others.Length; i++)
            {
                msg = checkInvocations(others[i], parameterMap, msg);
                AptVariable[] p2 = others[i].getParameters();
                // A root parameter name found at a later position k > j in an overrider, e.g. root
                // f(a, b) and overrider f(x, a), is reported under AuditMAP.4 with the overrider
                // named; earlier positions are not compared.
                for (int j = 0; j < param.Length; j++)
                {
                    String current = param[j].getName();
                    for (int k = j + 1; k < p2.Length; k++)
                        if (current.Equals(p2[k].getName()))
                        {
                            if (msg == null)
                                msg = message(method, "AuditMAP.4", null);
                            if (msg != null)
                                message(msg, others[i], "AuditMAP.5", new Object[] { current });
                        }
                }
            }
        }

        public class MethodInvocations : AptAuditData
        {
            public SafeArrayList calls = new SafeArrayList();
        }

        public class CallSignature
        {
            public CallSignature(com.elrevia.velbero.apt.AptPosition pos, String[] argNames)
            {
                this.argNames = argNames;
                this.pos = pos;
            }

            public String[] argNames;
            public com.elrevia.velbero.apt.AptPosition pos;
        }

        /// <summary>
        /// Node of a singly linked chain for one variable name: the head keeps the first call seen,
        /// and later nodes hold further indices from that same call.
        /// </summary>
        public class ParameterPosition
        {
            public ParameterPosition(int index, AptPosition call, ParameterPosition next)
            {
                this.index = index;
                this.call = call;
                this.next = next;
            }

            public ParameterPosition next;
            public int index;
            public AptPosition call;

        }
    }
}
