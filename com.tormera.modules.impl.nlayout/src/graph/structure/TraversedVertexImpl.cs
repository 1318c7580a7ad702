namespace com.tormera.modules.impl.nlayout.graph.structure
{
    /// <summary>
    /// A vertex met by a traversal, with the traversed vertex it was reached from (null for a start).
    /// </summary>
    public class TraversedVertexImpl : TraversedGraphElementImpl, com.tormera.modules.nlayout.graph.structure.TraversedVertex
    {
        private com.tormera.modules.nlayout.graph.structure.TraversedVertex parent;

        public TraversedVertexImpl(com.tormera.modules.nlayout.graph.Vertex vertex, com.tormera.modules.nlayout.graph.structure.TraversedVertex parent) : base(vertex)
        {
            this.parent = parent;
        }

        public virtual com.tormera.modules.nlayout.graph.Vertex getVertex()
        {
            return (com.tormera.modules.nlayout.graph.Vertex)getGraphElement();
        }
    }
}
