/*
 * Describes one layout algorithm: a rating and an applicability test per DiagramType, a name, and
 * a way to obtain its Algorithm.
 */
using System;

namespace com.tormera.modules.nlayout
{
	public interface AlgorithmInfo
	{
		sbyte getQuality(com.tormera.modules.nlayout.uml.DiagramType diagramType);
		bool isApplicable(com.tormera.modules.nlayout.uml.DiagramType diagramType);
		string getName();
		com.tormera.modules.nlayout.algorithm.Algorithm getInstance();
	}
}
