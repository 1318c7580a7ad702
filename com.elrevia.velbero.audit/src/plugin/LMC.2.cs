/*
 * Builds a graph of methods whose whole body forwards to one call, and reports chains that reach
 * the configured length. visitMethod adds an edge between Vertex objects stored as audit data, and
 * each Vertex keeps its longest incoming and outgoing path lengths. analyzeMethod sees only edges
 * recorded by earlier visitMethod calls, and traverse follows the longest path.
 */
using System;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.core.plugin.audit;
using com.elrevia.velbero.core;
using com.elrevia.velbero.util;
namespace com.elrevia.velbero.audit.plugin
{
	public class LMC : AuditRule
	{
		public class Vertex : AptAuditData
		{
			public AptMethod method;
			public SafeArrayList @in;
			public SafeArrayList @out;
			public int maxIn;
			public int maxOut;
			
			public Vertex(AptMethod method)
			{
				@in = new SafeArrayList();
				@out = new SafeArrayList();
				this.method = method;
			}
			
			public sealed override void  setMaxOut(int newMaxOut)
			{
				// A new length spreads only when it is larger, which ends the recursion; each
				// caller gets one more. Example: edge A→B sets A to 1, then adding B→C sets B to 1
				// and raises A to 2.
				if (newMaxOut > maxOut)
				{
					maxOut = newMaxOut;
					int i = @in.size();
					while (--i >= 0)
						((Vertex) @in.get(i)).setMaxOut(newMaxOut + 1);
				}
			}
			
			public sealed override void  setMaxIn(int newMaxIn)
			{
				if (newMaxIn > maxIn)
				{
					maxIn = newMaxIn;
					int i = @out.size();
					while (--i >= 0)
						((Vertex) @out.get(i)).setMaxIn(newMaxIn + 1);
				}
			}
			
			public override void  addEdge(AptMethod callee)
			{
				Vertex v = (Vertex) callee.getAuditData(java.lang.Class.FromType(typeof(Vertex)));
				if (v == null)
				{
					v = new Vertex(callee);
					callee.setAuditData(v);
				}
				// Both lengths are raised before the edge is added to the lists, so this round of
				// spreading does not cross the new edge.
				setMaxOut(v.maxOut + 1);
				v.setMaxIn(maxIn + 1);
				@out.add(v);
				v.@in.add(this);
			}
		}
		
		private int maxCallLen;
		
		public LMC()
			: base(4)
		{
			maxCallLen = System.Int32.MaxValue;
		}
		
		public override void  visitMethod(AptMethod method)
		{
			AptCompoundStatement body = method.getBody();
			if (body == null || method.isConstructor())
				return ;
			
			// Check for something like: int foo() { return bar(); }
			AptStatement[] stmts = body.getStatements();
			if (stmts.Length != 1)
				return ;
			// Kind 19 is read as an expression statement and kind 7 as a return statement; any
			// other single statement stops the check.
			if (stmts[0].getKind() != 19 && stmts[0].getKind() != 7)
				return ;

			AptExpression returnExpr = (stmts[0].getKind() != 19)?((AptReturnStatement) stmts[0]).getReturnExpression():((AptExpressionStatement) stmts[0]).getExpression();
			if (!(returnExpr is AptMethodCallExpression))
				return ;
			
			AptMethod callee = ((AptMethodCallExpression) returnExpr).getMethod();
			if (callee == null || !callee.hasSources())
				return ;
			
			Vertex v = (Vertex) method.getAuditData(java.lang.Class.FromType(typeof(Vertex)));
			if (v == null)
			{
				v = new Vertex(method);
				method.setAuditData(v);
			}
			
			v.addEdge(callee);
		}
		
		public override void  analyzeMethod(AptMethod method)
		{
			Vertex v = (Vertex) method.getAuditData(java.lang.Class.FromType(typeof(Vertex)));
			// Only a chain start (maxIn 0) is reported. With the parameter default of 2, the chain
			// A→B→C gives A a maxOut of 2 and is reported.
			if (v != null && v.maxIn == 0 && v.maxOut >= maxCallLen)
				traverse(v, message(method, "AuditLMC.1", method));
		}
		
		public override void  setParameters(IParameterRegistry registry)
		{
			maxCallLen = (int) registry.getIntegerValue("Max call length", 2);
		}
		
		private void  traverse(Vertex v, IAuditMessage um)
		{
			int i = v.@out.size();
			while (--i >= 0)
			{
				Vertex w = (Vertex) v.@out.get(i);
				// The walk follows only callees whose maxOut is exactly one less, and every
				// message is added to the one started in analyzeMethod.
				if (w.maxOut == v.maxOut - 1)
				{
					message(um, w.method, "AuditLMC.2", w.method);
					traverse(w, um);
				}
			}
		}
	}
}
