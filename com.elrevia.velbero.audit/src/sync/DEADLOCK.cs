/*
 * Reports cycles in the lock graph built by LockAnalyzer as potential deadlocks. Each vertex in
 * turn starts a level-by-level search, and an edge leading back to the start closes a cycle. Every
 * edge of a newly reported cycle gets that loop's bit, so the same cycle found again from its
 * other vertices is not reported twice.
 */
using com.ms.vjsharp.cor;
using com.elrevia.velbero.core;
using com.elrevia.velbero.core.audit;
using com.elrevia.velbero.apt;
using com.elrevia.velbero.audit.impl;

namespace com.elrevia.velbero.audit.sync
{
    public class DEADLOCK:AuditRuleImpl
    {   
        public DEADLOCK():base(8196)
		{
		}

		public override void setParameters(IParameterRegistry registry)
		{
            LockAnalyzer.reportAllLoops = registry.getBooleanValue("report-all-loops", false);
            LockAnalyzer.allPublicReentrant = registry.getBooleanValue("all-public-reentrant", false);
            LockAnalyzer.overrideAlienMethods = registry.getBooleanValue("override-alien-methods", false);
        }

        // mark call graph to disable visited edges
		private void  message(GraphEdge edge, int loopId, IAuditMessage loopMsg)
		{
			edge.mask |= (1L << (loopId & 63));
			IAuditMessage msg = message(loopMsg, edge.expr, "AuditDEADLOCK.2", new object[] { new java.lang.Integer(loopId) });
			CallContext ctx = edge.callCtx;
			// Adds a call-site message for each invocation context up the chain, showing how the
			// lock acquisition is reached.
			while (ctx.inv != null)
			{
				message(msg, ctx.inv.callExpr, "AuditDEADLOCK.3", new object[] { new java.lang.Integer(loopId), ctx.inv.method.method });
				ctx = ctx.up;
			}
        }

        public override void  analyzeModel(AptModel model)
		{
			int count = 0;
			GraphVertex monitor;
			int visitId = 1;
			for (monitor = getLockAnalyzer().getVertices(); monitor != null; monitor = monitor.next)
			{
				GraphVertex firstVertex;
				monitor.breadthFirst = null;
				monitor.marker = visitId;
				bool cycleFound = false;
				firstVertex = monitor;
				do
				{
					GraphVertex lastVertex = null;
					for (GraphVertex vertex = firstVertex; vertex != null; vertex = vertex.breadthFirst)
					{
						for (GraphEdge edge = vertex.edges; edge != null; edge = edge.next)
						{
							GraphVertex target = edge.vertex;
							if (target == monitor)
							{
								// The cycle's edges are those followed back along pred to the
								// start. ANDing their masks is nonzero only if one loop already
								// marked all of them, as when A->B->A is reported from A and then
								// found again from B.
								long mask = edge.mask;
								GraphVertex v = vertex;
								while (v != monitor)
								{
									mask &= v.backEdge.mask;
									v = v.pred;
								}
								cycleFound = true;
								if (mask == 0)
								{
									count++;
									IAuditMessage loopMsg = message(edge.expr, "AuditDEADLOCK.1", new object[] { new java.lang.Integer(count) });
									message(edge, count, loopMsg);
									v = vertex;
									while (v != monitor)
									{
										message(v.backEdge, count, loopMsg);
										v = v.pred;
									}
								}
							}
							else if (target.marker != visitId)
							{
								target.pred = vertex;
								target.marker = visitId;
								// Builds the next level as a list linked through breadthFirst. A
								// marker equal to visitId means the vertex was already reached in
								// this search, and visitId grows with each start so old markers do
								// not count.
								target.breadthFirst = lastVertex;
								lastVertex = target;
								target.backEdge = edge;
							}
						}
					}
					firstVertex = lastVertex;
				}
				while (firstVertex != null && (!cycleFound || LockAnalyzer.reportAllLoops));
				visitId++;
			}
		}
    }
}
