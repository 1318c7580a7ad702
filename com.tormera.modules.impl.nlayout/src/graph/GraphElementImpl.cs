/*
 * Holds the state and navigation shared by graph elements: each element has an identifier, a data
 * object and a parent vertex, while subclasses supply bounds, copying, validity, scanning,
 * translation and painting. The parent links form a chain that getParentGraph and
 * isElementVerticalRelative both walk upward through getParent until it reaches null. The setters
 * apply no checks, so null values are stored as given, and a null parent makes the element a root
 * with no ancestors.
 */
namespace com.tormera.modules.impl.nlayout.graph
{
    
    /// <summary> Abstract base implementation of a graph
    /// element.
    /// 
    /// </summary>
    [com.ms.vjsharp.cor.JavaInterfaces(@"1;com/tormera/modules/nlayout/graph/GraphElement;")]
    public abstract class GraphElementImpl : com.tormera.modules.nlayout.graph.GraphElement
    {
        [com.ms.vjsharp.cor.JavaFlags(4)]
        public com.tormera.modules.nlayout.identification.GraphElementId myId;
        [com.ms.vjsharp.cor.JavaFlags(4)]
        public object myData;
        [com.ms.vjsharp.cor.JavaFlags(4)]
        public com.tormera.modules.nlayout.graph.Vertex myParent;
        public abstract java.awt.Rectangle getBounds();
        
        
        public abstract com.tormera.modules.nlayout.graph.GraphElement getCopy();
        public abstract bool isValid();
        /// <summary> Used for scanning vertex contents directly from another graph.</summary>
        public abstract void scan(com.tormera.modules.nlayout.graph.GraphElement elementToScan);
        public abstract void applyParallelTranslation(java.awt.Point moveVector);
        public abstract void paint(java.awt.Graphics g);
        public GraphElementImpl(com.tormera.modules.nlayout.identification.GraphElementId id)
        {
            myId = id;
        }
        public virtual void setId(com.tormera.modules.nlayout.identification.GraphElementId id)
        {
            myId = id;
        }
        public virtual com.tormera.modules.nlayout.identification.GraphElementId getId()
        {
            var tmpId = myId;
            return tmpId;
        }
        public virtual void setData(System.Object data)
        {
            myData = data;
        }
        public virtual System.Object getData()
        {
            var tmpObject = myData;
            return tmpObject;
        }
        public virtual com.tormera.modules.nlayout.graph.Vertex getParent()
        {
            var tmpVertex = myParent;
            return tmpVertex;
        }
        public virtual void setParent(com.tormera.modules.nlayout.graph.Vertex parent)
        {
            myParent = parent;
        }
        /// <summary>
        /// Returns the nearest ancestor that is a Graph and skips plain vertices, so for the chain
        /// vertex A, graph G, graph H it returns G. The element itself is never tested, and the
        /// result is null when no ancestor is a Graph.
        /// </summary>
        public virtual com.tormera.modules.nlayout.graph.Graph getParentGraph()
        {
            com.tormera.modules.nlayout.graph.Vertex cand;
            for (cand = myParent; cand != null; cand = cand.getParent())
            {
                if (cand is com.tormera.modules.nlayout.graph.Graph)
                {
                    var tmpGraph = (com.tormera.modules.nlayout.graph.Graph) cand;
                    return tmpGraph;
                }
            }
            return null;
        }
        /// <summary>
        /// Reports whether the direct parent or any ancestor above it has an id that compares equal
        /// to elementId; the element's own id is not compared.
        /// </summary>
        public virtual bool isElementVerticalRelative(com.tormera.modules.nlayout.identification.GraphElementId elementId)
        {
            // Returning here keeps a null id away from the Comparable cast below.
            if (elementId == null)
                return false;
            
            com.tormera.modules.nlayout.graph.Vertex candidate;
            for (candidate = myParent; candidate != null; candidate = candidate.getParent())
            {
                // elementId must implement Comparable, because the cast runs on every step of the
                // walk.
                if (com.ms.vjsharp.util.Utilities.callCompareTo((java.lang.Comparable) elementId, candidate.getId()) == 0)
                    return true;
            }
            return false;
        }
        
        [com.ms.vjsharp.cor.JavaFlags(4227076)]
        [com.ms.vjsharp.cor.JavaThrownExceptions(@"1;java/lang/CloneNotSupportedException;")]
        public virtual System.Object MemberwiseClone()
        {
            com.ms.vjsharp.lang.ObjectImpl.clone(this);
            // base.MemberwiseClone makes a shallow copy, so the copy refers to the same id, data
            // and parent objects as the original.
            System.Object tmpObject = base.MemberwiseClone();
            return tmpObject;
        }
        
        [com.ms.vjsharp.cor.JavaFlags(4227073)]
        public override System.String ToString()
        {
            // The text comes from the helper rather than from the id or data of this element.
            System.String tmpString = com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
            return tmpString;
        }
    }
}
