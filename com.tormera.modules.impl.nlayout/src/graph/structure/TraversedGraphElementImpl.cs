/*
 * Holds one graph element for a traversal and exposes the element, its id and a string form built
 * from that id. The edge wrapper builds on it. setGraphElement can replace the element, and getId
 * and ToString always read the current one.
 */
using System;
using com.tormera.modules.nlayout.graph;
using com.tormera.modules.nlayout.identification;

namespace com.tormera.modules.impl.nlayout.graph.structure
{
    [com.ms.vjsharp.cor.JavaInterfaces("1;com/tormera/modules/nlayout/graph/structure/TraversedGraphElement;")]
    public class TraversedGraphElementImpl : com.tormera.modules.nlayout.graph.structure.TraversedGraphElement
    {
        /// <summary>wrapped graph element</summary>
        private GraphElement element;

        /// <param name="element">the element to wrap</param>
        public TraversedGraphElementImpl(com.tormera.modules.nlayout.graph.GraphElement element)
        {
            // No null check here; a null element makes getId and ToString throw
            // NullReferenceException.
            this.element = element;
        }

        /// <returns>graph element wrapped by this class</returns>
        public virtual com.tormera.modules.nlayout.graph.GraphElement getGraphElement()
        {
            return this.element;
        }

        /// <summary>Sets graph element for this structure
        /// </summary>
        public virtual void setGraphElement(GraphElement element)
        {
            this.element = element;
        }

        /// <returns>id of graph element</returns>
        public virtual GraphElementId getId()
        {
            return element.getId();
        }

        public override String ToString()
        {
            // The text is the id alone, so two wrappers whose elements have equal ids print alike.
            return new System.Text.StringBuilder().Append("").Append(getId()).ToString();
        }

        /// <summary>
        /// The shallow copy made by base.MemberwiseClone shares the same element object with the
        /// original.
        /// </summary>
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        [com.ms.vjsharp.cor.JavaFlags(4227076)]
        public virtual System.Object MemberwiseClone()
        {
            com.ms.vjsharp.lang.ObjectImpl.clone(this);
            System.Object tempObject9;
            tempObject9 = base.MemberwiseClone();
            return tempObject9;
        }
    }
}
