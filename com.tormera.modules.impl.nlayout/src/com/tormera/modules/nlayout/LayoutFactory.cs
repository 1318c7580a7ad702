/*
 * Declares the factory that creates a LayoutManager for a DiagramType and PropertyManager. It also
 * turns a registered LService into an AlgorithmInfo and hands out the AlgorithmsKeeper.
 */
using System;
using java.util;
using com.tormera.modules.nlayout.uml;
using com.tormera.modules.nlayout.adjustment;

namespace com.tormera.modules.nlayout
{
	public interface LayoutFactory
	{
		com.tormera.modules.nlayout.LayoutManager createLayoutManager(DiagramType type, PropertyManager propertyManager);
		com.tormera.modules.nlayout.AlgorithmInfo createAlgorithmInfo(com.tormera.modules.nlayout.LService service);
		com.tormera.modules.nlayout.AlgorithmsKeeper getAlgorithmsKeeper();
	}
}
