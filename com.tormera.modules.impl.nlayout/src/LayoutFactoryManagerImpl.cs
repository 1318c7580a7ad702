using System;
using com.ms.vjsharp.lang;
using com.tormera.modules.nlayout;
using com.tormera.modules.nlayout.adjustment;
using com.tormera.modules.nlayout.@event;
using com.tormera.modules.nlayout.graph;
using com.tormera.modules.nlayout.graph.structure;
using com.tormera.modules.nlayout.identification;
using com.tormera.modules.impl.nlayout.graph;
using com.tormera.modules.impl.nlayout.graph.structure;

namespace com.tormera.modules.impl.nlayout {

    /// <summary>
    /// Factory for layout manager, creating for user.
    /// This factory implements interface LayoutFactoryManager
    /// </summary>
    [com.ms.vjsharp.cor.JavaInterfaces("1;com/tormera/modules/nlayout/LayoutFactoryManager;")]
    public class LayoutFactoryManagerImpl : LayoutFactoryManager {
        /// <summary>
        /// Each factory is created on first request by its getter and then reused, so repeated
        /// calls on one manager return the same instance.
        /// </summary>
        private LayoutFactoryImpl layoutFactory;
        private GraphElementFactory graphElementFactory;
        private TraversalFactory traversalFactory;
        private IdentificationFactory identificationFactory;
        private PropertyDescriptorFactory propertyDescriptorFactory;
        private EventFactory eventFactory;

        /// <summary> Returns factory for features <a href='../graphelements/info/GraphElementInfo.html'>elements</a> objects.</summary>
        /// <returns> factory for features elemnts objects
        /// </returns>
        public virtual GraphElementFactory getGraphElementFactory() {
            // Lazy creation: the first call builds the factory and every later call returns that
            // same object.
            if (graphElementFactory == null) {
                graphElementFactory = new GraphElementFactoryImpl();
            }
            GraphElementFactory b = graphElementFactory;
            return b;
        }

        /// <summary> Returns factory for graph traversals objects.</summary>
        /// <returns> factory for graph traversals objects
        /// </returns>
        public virtual TraversalFactory getTraversalFactory() {
            if (traversalFactory == null) {
                traversalFactory = new TraversalFactoryImpl();
            }
            TraversalFactory b = traversalFactory;
            return b;
        }

        /// <summary> Returns factory for <a href='../graphelements/info/GraphElementInfo.html'>elements</a> identifications objects.</summary>
        /// <returns> factory for elements identification objects
        /// </returns>
        public virtual IdentificationFactory getIdentificationFactory() {
            if (identificationFactory == null) {
                // Identifications come from the long-based factory; ids produced by other
                // factories are not obtained through this manager.
                identificationFactory = new com.tormera.modules.impl.nlayout.identification.LongIdentificationFactory();
            }
            IdentificationFactory b = identificationFactory;
            return b;
        }

        /// <summary>  Returns factory for layout objects.
        /// </summary>
        /// <returns> factory for layout objects
        /// </returns>
        public virtual LayoutFactory getLayoutFactory() {
            if (layoutFactory == null) {
                layoutFactory = new LayoutFactoryImpl();
            }
            LayoutFactory b = layoutFactory;
            return b;
        }

        /// <summary> Returns factory for property descriptors objects.</summary>
        /// <returns> factory for property descriptor objects
        /// </returns>
        public virtual PropertyDescriptorFactory getPropertyDescriptorFactory() {
            if (propertyDescriptorFactory == null) {
                propertyDescriptorFactory = new com.tormera.modules.impl.nlayout.adjustment.property.PropertyDescriptorFactoryImpl();
            }
            PropertyDescriptorFactory b = propertyDescriptorFactory;
            return b;
        }

        /// <summary> Returns factory for events objects.</summary>
        /// <returns> factory for events objects
        /// </returns>
        public virtual com.tormera.modules.nlayout.@event.EventFactory getEventFactory() {
            if (eventFactory == null) {
                eventFactory = new com.tormera.modules.impl.nlayout.@event.EventFactoryImpl();
            }
            com.tormera.modules.nlayout.@event.EventFactory b = eventFactory;
            return b;
        }

        /// <summary> Constructs a new Layout Factory Implementation.</summary>
        public LayoutFactoryManagerImpl() {
            // All factories start unset, so none is built until its getter is first called.
            layoutFactory = null;
            graphElementFactory = null;
            traversalFactory = null;
            identificationFactory = null;
            propertyDescriptorFactory = null;
            eventFactory = null;
        }

        /// <summary> Creates and returns a copy of this LayoutFactoryManagerImpl</summary>
        /// <returns> a clone of this LayoutFactoryManagerImpl
        /// </returns>
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        [com.ms.vjsharp.cor.JavaFlags(4227076)]
        public virtual object MemberwiseClone() {
            // Runs the runtime's clone check first, so an object that does not allow cloning fails
            // before the copy is made.
            ObjectImpl.clone((object) this);
            // The copy is shallow, so the clone shares any factories already created with the
            // original.
            object b = base.MemberwiseClone();
            return b;
        }

        /// <summary> Returns a string representation of the object.</summary>
        /// <returns> a string representation of the object
        /// </returns>
        [com.ms.vjsharp.cor.JavaFlags(4227073)]
        public override System.String ToString() {
            // Uses the runtime's object string form rather than listing the factories.
            System.String b = ObjectImpl.jloToString((object) this);
            return b;
        }
    }
}
