/*
 * Models one analysed method for lock analysis: its callees (including overriders reached by
 * virtual dispatch), the locks its top-level synchronized blocks take, and the call contexts
 * already explored. buildConcurrentClosure walks the call graph breadth-first from one entry
 * method, so addCallee must have filled the callee lists first.
 */
using com.elrevia.velbero.apt;

using com.ms.vjsharp;

namespace com.elrevia.velbero.audit.sync {
public class MethodDesc : AptAuditData {
		public const int M_CONCURRENT=262144;
		public const int M_ENTRY_POINT=524288;
		public AptMethod method;
		public CalleeDesc callees;
		public MethodDesc next;
		/// <summary>
		/// Chained through CallContext.next; records every state this method was reached in, so no
		/// state is expanded twice.
		/// </summary>
		public CallContext proceededStates;
		public GraphVertex syncObject;
		public ClassDesc cls;
		public int attr;
		public VertexList monitors;
		public VertexList topLevelSyncBlocks;
		public com.elrevia.velbero.util.SafeArrayList syncExprs;
		public MethodDesc nextEntryPoint;

		public virtual bool isConcurrent() {
			return ((attr&262144)!=0);
		}

		public bool isConstructor() {
			return method.isConstructor();
		}


		public MethodDesc(MethodDesc next, ClassDesc cls, AptMethod method) {
			this.next=next;
			this.cls=cls;
			this.method=method;
			monitors=new VertexList();
			topLevelSyncBlocks=new VertexList();
			syncExprs=new com.elrevia.velbero.util.SafeArrayList();
		}

		public virtual void  addState(CallContext cc) {
			cc.next=proceededStates;
			proceededStates=cc;
		}

		/// <summary>
		/// Pushes the callee at the list head; unless bit 8 of attr is set, each non-abstract
		/// overrider is also added, linked back to this descriptor.
		/// </summary>
		public virtual void  addCallee(LockAnalyzer la, MethodDesc method, int attr, AptPosition callExpr, VertexList monitors) {
			CalleeDesc cd=new CalleeDesc(callees, cls, method, attr, callExpr, monitors);
			callees=cd;
			if ((attr&8)==0 && (LockAnalyzer.overrideAlienMethods || ((AptObject) ((AptObject) cd.method.method).getDeclaringClass()).hasSources())) {
				AptMethod[] overriders=cd.method.method.getOverriders();
				int i;
				for (i=0; i<overriders.Length; i++) {
					if (!((AptDeclaration) overriders[i]).isAbstract()) {
						callees=new CalleeDesc(callees, cls, la.getMethodDescriptor(overriders[i]), cd);
					}
				}
			}
		}

		private bool isProceeded(CallContext cc) {
			CallContext pstates;

			for (pstates=proceededStates; pstates!=null; pstates=pstates.next) {
				if (pstates.equalState(cc)){
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// cctx is the current level chained through breadthFirst; next gathers the following
		/// level. A method reached holding monitors gets lock-order edges, while one reached
		/// holding none becomes concurrent. The shared entryPoint carries a fake callee for this
		/// method only during the walk.
		/// </summary>
		public virtual void buildConcurrentClosure() {
			attr|=M_CONCURRENT;
			int i;
			int j;
			
			CalleeDesc fakeEntry=new CalleeDesc(this);
			CallContext.entryPoint.inv=fakeEntry;

			CallContext cctx=CallContext.entryPoint;
			do {
				CallContext next=null;
				CallContext nextctx;
				for (nextctx=cctx; nextctx!=null; nextctx=nextctx.breadthFirst) {
					MethodDesc mt=nextctx.inv.method;
					if (nextctx.monitors.Length!=0) {
						if (mt.topLevelSyncBlocks!=null) {
							for (i=mt.topLevelSyncBlocks.size(); --i>=0;) {
								// A j below zero means this lock is not held yet, so it is ordered
								// after the innermost held monitor.
								for (j=nextctx.monitors.Length; --j>=0 && mt.topLevelSyncBlocks.get(i)!=nextctx.monitors[j];){}
								if (j<0) {
									nextctx.monitors[nextctx.monitors.Length-1].addEdge(mt.topLevelSyncBlocks.get(i), (AptPosition) mt.syncExprs.get(i), nextctx);
								}
							}
						}
					} else {
						mt.attr|=M_CONCURRENT;
					}
					CalleeDesc cd=mt.callees;
					for (; cd!=null; cd=cd.next) {
						CallContext ncctx=new CallContext(nextctx, next, cd);
						// equalState matching stops recursion from requeueing a state already
						// seen.
						if (!cd.method.isProceeded(ncctx)) {
							cd.method.addState(ncctx);
							next=ncctx;
						}
					}
				}
				for (; cctx!=null; cctx=nextctx) {
					nextctx=cctx.breadthFirst;
					cctx.breadthFirst=null;
				}
				cctx=next;
			} while (cctx!=null);
			CallContext.entryPoint.inv=null;

		}
	}
}
