/*
 * Hands out traversal objects: createTraverse returns a new TraverseImpl on every call.
 * getTraversalCenter creates one TraversalCenterImpl on its first call and returns that same
 * instance on every later call.
 */
using System;
using com.tormera.modules;
using com.tormera.modules.nlayout.graph.structure;

namespace com.tormera.modules.impl.nlayout.graph.structure
{
    [com.ms.vjsharp.cor.JavaInterfaces("1;com/tormera/modules/nlayout/graph/structure/TraversalFactory;")]
    public class TraversalFactoryImpl : com.tormera.modules.nlayout.graph.structure.TraversalFactory
    {
        /// <summary>
        /// Null until first requested; the cache belongs to this factory instance.
        /// </summary>
        private TraversalCenterImpl traversalCenter;

        public TraversalFactoryImpl()
        {
            this.traversalCenter = null;
        }

        public virtual com.tormera.modules.nlayout.graph.structure.Traverse createTraverse()
        {
            Traverse traverse = new TraverseImpl();
            return traverse;
        }

        /// <summary>
        /// The center holds no walk state, so sharing one instance between callers does not mix
        /// their walks.
        /// </summary>
        public virtual com.tormera.modules.nlayout.graph.structure.TraversalCenter getTraversalCenter()
        {
            if (this.traversalCenter == null)
            {
                this.traversalCenter = new TraversalCenterImpl();
            }
            return this.traversalCenter;
        }

        /// <summary>
        /// The shallow copy made by base.MemberwiseClone shares the cached center with the
        /// original.
        /// </summary>
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        [com.ms.vjsharp.cor.JavaFlags(4227076)]
        public virtual System.Object MemberwiseClone()
        {
            com.ms.vjsharp.lang.ObjectImpl.clone(this);
            System.Object tempObject8;
            tempObject8 = base.MemberwiseClone();
            return tempObject8;
        }

        [com.ms.vjsharp.cor.JavaFlags(4227073)]
        public override System.String ToString()
        {
            System.String tempString8;
            tempString8 = com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
            return tempString8;
        }
    }
}
