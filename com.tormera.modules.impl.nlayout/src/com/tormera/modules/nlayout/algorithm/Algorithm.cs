/*
 * A layout algorithm: doLayout takes a ManagerRequest and a ManagerResponse and returns a bool.
 */
using com.tormera.modules.nlayout.algorithm;
using com.tormera.modules.nlayout.graph;
using com.tormera.modules.nlayout.graph.edge;

namespace com.tormera.modules.nlayout.algorithm
{
	public interface Algorithm
	{
		bool doLayout(ManagerRequest request, ManagerResponse response);
	}
}
