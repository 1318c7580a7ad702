/*
 * Builds a graph of methods whose whole body only forwards to another method that has sources, and
 * reports forwarding chains that reach a configured length. Each method's Vertex is stored on it
 * as audit data. visitMethod adds one edge per forwarding method, and each edge pushes
 * longest-chain counts up to callers and down to callees, so the totals come out the same whatever
 * order methods are visited in. analyzeMethod reads those totals, so all visiting must finish
 * first. It reports only chain heads, then walks the longest path below each head to attach one
 * sub-message per step.
 */
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;
using com.elrevia.velbero.core;
using com.elrevia.velbero.core.audit;
using com.elrevia.velbero.util;
using com.ms.vjsharp.lang;
using java.lang;


namespace com.elrevia.velbero.audit.plugin
{
    public class LMC : AuditRuleImpl
    {
        /// <summary>
        /// Chains of at least this many forwarding hops are reported; the int.MaxValue start
        /// effectively disables the rule until setParameters runs.
        /// </summary>
        private int maxCallLength;
        
        public LMC()
            : base(4)
        {
            this.maxCallLength = int.MaxValue;
        }
        
        public override void visitMethod(AptMethod method)
        {
            AptCompoundStatement body = method.getBody();
            if ((body != null) && !method.isConstructor())
            {
                AptStatement[] statements = body.getStatements();
                // Only a body of exactly one statement qualifies: kind 19 is read as an
                // AptExpressionStatement, kind 7 as an AptReturnStatement.
                if ((statements.Length == 1) &&
                    ((statements[0].getKind() == AptObject.EXPRESSION_STATEMENT) ||
                     (statements[0].getKind() == AptObject.RETURN_STATEMENT)))
                {
                    AptExpression rhs = (statements[0].getKind() != AptObject.EXPRESSION_STATEMENT) ?
                        (((AptReturnStatement)statements[0]).getReturnExpression()) : (((AptExpressionStatement)statements[0]).getExpression());
                    if (rhs is AptMethodCallExpression)
                    {
                        AptMethod callee = ((AptMethodCallExpression)rhs).getMethod();
                        // Unresolved calls and callees without sources add no edge, so chains end
                        // there.
                        if ((callee != null) && callee.hasSources())
                        {
                            // Created lazily and kept as audit data, so a method seen first as
                            // callee and later as caller keeps one Vertex.
                            Vertex v = (Vertex)method.getAuditData(Class.FromType(typeof(Vertex)));
                            if (v == null)
                                method.setAuditData(v = new Vertex(method));
                            v.addEdge(callee);
                        }
                    }
                }
                else if ((method.getLanguage() == 16)
                    && (statements.Length == 3)
                    && (statements[0] is AptDeclarationStatement)
                    && (statements[1] is AptExpressionStatement)
                    && (((AptExpressionStatement)statements[1]).getExpression().getKind() == AptObject.ASSIGNMENT_EXPRESSION)
                    && (statements[2] is AptReturnStatement))
                {
                    AptAssignmentExpression asgExpr = (AptAssignmentExpression)
                        ((AptExpressionStatement)statements[1]).getExpression();
                    AptDeclaration lhs = asgExpr.getLeftOperand().getReferencedDeclaration();
                    if (lhs != null)
                    {
                        string name = lhs.getName();
                        if (StringImpl.equalsIgnoreCase("result", name))
                        {
                            AptExpression rhs = asgExpr.getRightOperand();
                            if (rhs is AptMethodCallExpression)
                            {
                                AptMethod callee = ((AptMethodCallExpression)rhs).getMethod();
                                if ((callee != null) && callee.hasSources())
                                {
                                    Vertex v = (Vertex)method.getAuditData(Class.FromType(typeof(Vertex)));
                                    if (v == null)
                                        method.setAuditData(v = new Vertex(method));
                                    v.addEdge(callee);
                                }
                            }
                        }
                    }
                }
            }
        }
        
        public override void analyzeMethod(AptMethod method)
        {
            LMC parent1 = this;
            Vertex v = (Vertex)method.getAuditData(Class.FromType(typeof(Vertex)));
            // maxIn == 0 keeps only chain heads, so A→B→C is reported once at A and not again at
            // B.
            if ((v != null) && (v.maxIn == 0) && (v.maxOut >= this.maxCallLength))
            {
                LMC parent2 = this;
                AptMethod o1 = method;
				string s1 = "AuditLMC.1";
                IAuditMessage msg;
                {
                    int size = 1;
                    object[] t = new object [size];
                    t[0] = method;
                    msg = parent2.message(o1, s1, t);
                }
                parent1.generateSubMessages(v, msg);
            }
        }
        
        public override void setParameters(IParameterRegistry registry)
        {
            // Reads the threshold from "Max call length", passing 2L along with the key; the long
            // result is narrowed to int.
            this.maxCallLength = (int)registry.getIntegerValue("Max call length", 2L);
        }
        
        /// <summary>
        /// Follows only out-edges whose target has maxOut exactly one less, that is, steps on a
        /// longest chain: for A→B→C, B (1) and then C (0) get sub-messages. Ties give one branch
        /// each, and all sub-messages attach to the same top message.
        /// </summary>
        private void generateSubMessages(Vertex v1, IAuditMessage parentMsg)
        {
            LMC parent = this;
            int p1 = v1.@out.size();
            while ((p1 = (p1 - 1)) >= 0)
            {
                Vertex v2 = (Vertex)v1.@out.@get(p1);
                if (v2.maxOut == (v1.maxOut - 1))
                {
                    LMC parent1 = this;
                    IAuditMessage o = parentMsg;
                    AptMethod o1 = v2.method;
					string s1 = "AuditLMC.2";
                    {
                        int size = 1;
                        object[] t = new object [size];
                        t[0] = v2.method;
                        parent1.message(o, o1, s1, t);
                    }
                    parent.generateSubMessages(v2, parentMsg);
                }
            }
        }
        
        /// <summary>
        /// Graph node: in holds forwarding callers, out holds forwarding targets, and maxIn/maxOut
        /// are the longest chain lengths into and out of this method, both starting at 0.
        /// </summary>
        public class Vertex : AptAuditData
        {
            public AptMethod method;
            
            public SafeArrayList @in;
            
            public SafeArrayList @out;
            
            public int maxIn;
            
            public int maxOut;
            
            private bool settingMaxIn;
            
            public Vertex(AptMethod method)
            {
                this.@in = new SafeArrayList();
                this.@out = new SafeArrayList();
                this.method = method;
            }
            
            /// <summary>
            /// Changes anything only on a larger value, then offers one more to every caller, so an
            /// increase ripples up the chain and stops where nothing grows.
            /// </summary>
            public void setMaxOut(int newMaxOut)
            {
                if (newMaxOut > this.maxOut)
                {
                    this.maxOut = newMaxOut;
                    int p1 = this.@in.size();
                    while ((p1 = (p1 - 1)) >= 0)
                        ((Vertex)this.@in.@get(p1)).setMaxOut((int)(newMaxOut + 1));
                }
            }
            
            public void setMaxIn(int newMaxIn)
            {
                if ((newMaxIn > this.maxIn) && !this.settingMaxIn)
                {
                    this.maxIn = newMaxIn;
                    this.settingMaxIn = true;
                    try
                    {
                        int p1 = this.@out.size();
                        while ((p1 = (p1 - 1)) >= 0)
                            ((Vertex)this.@out.@get(p1)).setMaxIn((int)(newMaxIn + 1));
                    }
                    finally
                    {
                        this.settingMaxIn = false;
                    }
                }
            }
            
            public virtual void addEdge(AptMethod callee)
            {
                Vertex v = (Vertex)callee.getAuditData(Class.FromType(typeof(Vertex)));
                if (v == null)
                    callee.setAuditData(v = new Vertex(callee));
                // Counts are set before the lists are linked, so this edge is applied directly and
                // propagation runs through existing edges: with B→C present (B.maxOut 1), adding
                // A→B gives A maxOut 2, B maxIn 1 and, through B.out, C maxIn 2.
                this.setMaxOut(v.maxOut + 1);
                v.setMaxIn(this.maxIn + 1);
                this.@out.@add(v);
                v.@in.@add(this);
            }
            
            public new virtual object MemberwiseClone()
            {
                object tmp = this;
                ObjectImpl.clone(tmp);
                return base.MemberwiseClone();
            }
            
            public override string ToString()
            {
                return ObjectImpl.jloToString(this);
            }
        }
    }
}
