/*
 * One lock-order edge: the lock in vertex was acquired, at position expr, while the owning
 * vertex's lock was held; next links to the owner's other edges.
 */
using System;
using com.ms.vjsharp.cor;
using com.elrevia.velbero.apt;

namespace com.elrevia.velbero.audit.sync
{
	public class GraphEdge
	{
		[JavaFlags(0)]
		public GraphEdge next;
		[JavaFlags(0)]
		public AptPosition expr;
		[JavaFlags(0)]
		public GraphVertex vertex;
		[JavaFlags(0)]
		public CallContext callCtx;
		/// <summary>
		/// Holds one bit per reported loop, set by DEADLOCK as loopId &amp; 63, so loop 65 uses the
		/// same bit as loop 1.
		/// </summary>
		[JavaFlags(0)]
		public long mask;

		public GraphEdge(GraphVertex vertex, AptPosition expr, GraphEdge sibling, CallContext cc)
		{
			this.next = sibling;
			this.callCtx = cc;
			this.mask = 0;
			this.expr = expr;
			this.vertex = vertex;
		}

        [JavaThrownExceptions("1;java/lang/CloneNotSupportedException;"), JavaFlags(4227077)]
        public virtual System.Object MemberwiseClone()
        {
            Object obj2 = ((Object)this);
            Object obj1 = com.ms.vjsharp.lang.ObjectImpl.clone(((System.Object)obj2));
            return base.MemberwiseClone();
        }

        [JavaFlags(4227073)]
        public override System.String ToString()
        {
            return com.ms.vjsharp.lang.ObjectImpl.jloToString(((Object)this));
        }
	}
}
