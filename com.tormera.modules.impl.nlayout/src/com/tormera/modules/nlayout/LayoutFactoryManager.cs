/*
 * Declares one access point to the module's factories: graph elements, traversals, identification,
 * layout, property descriptors and events. Code that needs any of these factories can be handed
 * this one object instead of each factory separately.
 */
using System;
using com.tormera.modules.nlayout;
using com.tormera.modules.nlayout.adjustment;
using com.tormera.modules.nlayout.@event;
using com.tormera.modules.nlayout.graph;
using com.tormera.modules.nlayout.graph.structure;
using com.tormera.modules.nlayout.identification;

namespace com.tormera.modules.nlayout
{
	public interface LayoutFactoryManager
	{
		GraphElementFactory getGraphElementFactory();
		TraversalFactory getTraversalFactory();
		IdentificationFactory getIdentificationFactory();
		LayoutFactory getLayoutFactory();
		PropertyDescriptorFactory getPropertyDescriptorFactory();
		com.tormera.modules.nlayout.@event.EventFactory getEventFactory();
	}
}
