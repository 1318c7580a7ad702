/*
 * Keeps attached traversed graph elements in one list in the order they are attached, with
 * duplicates and nulls kept, and iterates over that list.
 */
namespace com.tormera.modules.impl.nlayout.graph.structure
{
    public class TraverseImpl : com.tormera.modules.nlayout.graph.structure.Traverse
    {
        private java.util.ArrayList elements = new java.util.ArrayList();

        public virtual void attachGraphElementToProcess(com.tormera.modules.nlayout.graph.structure.TraversedGraphElement graphElement)
        {
            elements.add(graphElement);
        }

        public virtual java.util.Iterator iterator()
        {
            return elements.iterator();
        }
    }
}
