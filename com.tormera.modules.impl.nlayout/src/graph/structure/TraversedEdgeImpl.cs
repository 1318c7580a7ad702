/*
 * Wraps an Edge as a traversed element, as the depth-first walk does for each edge it follows; the
 * base class stores the edge.
 */
using com.tormera.modules.nlayout.graph;
using com.tormera.modules.nlayout.identification;

namespace com.tormera.modules.impl.nlayout.graph.structure
{
    [com.ms.vjsharp.cor.JavaInterfaces("1;com/tormera/modules/nlayout/graph/structure/TraversedEdge;")]
    public class TraversedEdgeImpl : com.tormera.modules.impl.nlayout.graph.structure.TraversedGraphElementImpl, com.tormera.modules.nlayout.graph.structure.TraversedEdge
    {
        /// <param name="edge">the edge to wrap.</param>
        public TraversedEdgeImpl(com.tormera.modules.nlayout.graph.Edge edge) : base(edge)
        {
        }

        /// <returns>edge wrapped by this class</returns>
        public virtual com.tormera.modules.nlayout.graph.Edge getEdge()
        {
            // Casts the stored element back to Edge, so an InvalidCastException follows if
            // setGraphElement has replaced it with an element that is not an Edge.
            return (Edge)getGraphElement();
        }
    }
}
