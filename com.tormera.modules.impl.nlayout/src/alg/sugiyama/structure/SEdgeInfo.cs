/*
 * Holds an edge together with layout flags: whether it is ignored, and whether it connects two
 * SCCs, named by start and end SCC ids. setBelonnessToSccs sets the connecting flag and both ids
 * together, while the single setters change one field each, so a caller using them sets the flag
 * separately.
 */
using System.Drawing.Drawing2D;
using com.tormera.modules.nlayout.identification;
using com.tormera.modules.nlayout.graph;


namespace com.tormera.modules.impl.nlayout.alg.sugiyama.structure {
    public class SEdgeInfo {
        private Edge nativeEdge;
        private bool ignore;
        private bool connecting;
        private GraphElementId startScc;
        private GraphElementId endScc;
        
        /// <summary>
        /// Fields are cleared first and then assigned, so an edge created here is neither ignored
        /// nor connecting and has no SCC ids.
        /// </summary>
        public SEdgeInfo(Edge nativeGraphEdge) {
            nativeEdge = null;
            ignore = false;
            connecting = false;
            startScc = null;
            endScc = null;
            nativeEdge = nativeGraphEdge;
        }
        
        /// <summary>
        /// Same as the one-argument form, except that the ignored flag comes from the caller.
        /// </summary>
        public SEdgeInfo(Edge nativeGraphEdge, bool ignored) {
            nativeEdge = null;
            ignore = false;
            connecting = false;
            startScc = null;
            endScc = null;
            nativeEdge = nativeGraphEdge;
            ignore = ignored;
        }
        
        public virtual Edge getNativeGraphEdge() {
            return nativeEdge;
        }
        
        public virtual bool isIgnored() {
            return ignore;
        }
        
        public virtual void setIgnored(bool ignored) {
            ignore = ignored;
        }
        
        public virtual bool connectsSccs() {
            return connecting;
        }
        
        public virtual void setConnectedSccs(bool connect) {
            connecting = connect;
        }
        
        public virtual GraphElementId getStartSccId() {
            return startScc;
        }
        
        public virtual GraphElementId getEndSccId() {
            return endScc;
        }
        
        public virtual void setStartSccId(GraphElementId startSccId) {
            startScc = startSccId;
        }
        
        public virtual void setEndSccId(GraphElementId endSccId) {
            endScc = endSccId;
        }
        
        public virtual void setBelonnessToSccs(GraphElementId startSccId, GraphElementId endSccId) {
            connecting = true;
            startScc = startSccId;
            endScc = endSccId;
        }
        
        /// <summary>
        /// A null edge prints its id as null; the tail text depends only on the connecting flag, so
        /// an edge with SCC ids set but the flag false is still described as an inner edge.
        /// </summary>
        public virtual string toStringInfo() {
            GraphElementId identification = null;
            if (nativeEdge != null) {
                identification = nativeEdge.getId();
            }

            string s = string.Empty + "inner edge for scc.";
            if (connecting) {
                s = new java.lang.StringBuffer().append("connects ").append((object)startScc).append(" and ").append((object)endScc).append(" sccs.").ToString();
            }

            string s1 = new java.lang.StringBuffer().append("SEdgeInfo:[nativeGraphEdgeId=").append((object)identification).append("; ").append(s).append("]\n").ToString();
            return s1;
        }
        
        /// <summary>
        /// Returns an empty string; toStringInfo gives the readable description.
        /// </summary>
        public override string ToString() {
            string s;
            return s = "";
        }
        [com.ms.vjsharp.cor.JavaFlags(4227076)]
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        public virtual object MemberwiseClone() {
            com.ms.vjsharp.lang.ObjectImpl.clone((object)this);
            object copy = base.MemberwiseClone();
            return copy;
        }
    }
}
