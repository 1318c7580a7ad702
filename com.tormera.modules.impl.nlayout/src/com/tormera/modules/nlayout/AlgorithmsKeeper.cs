/*
 * Declares a lookup over AlgorithmInfo entries. It can find one by name, pick the best one for a
 * DiagramType, iterate over all of them, count them, and list the names offered for a diagram
 * type.
 */
using System;

namespace com.tormera.modules.nlayout
{
	public interface AlgorithmsKeeper
	{
		com.tormera.modules.nlayout.AlgorithmInfo getBestAlgorithmInfo(com.tormera.modules.nlayout.uml.DiagramType diagramType);
		com.tormera.modules.nlayout.AlgorithmInfo getAlgorithmInfo(string algorithmName);
		java.util.Iterator getAlgorithmInfosIterator();
		int getAlgorithmsAmount();
		java.util.List getAllAlgorithmsNames(com.tormera.modules.nlayout.uml.DiagramType diagramType);
		com.tormera.modules.nlayout.AlgorithmInfo getAlgorithmInfoForName(string name);
	}
}
