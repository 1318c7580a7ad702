/*
 * Carries the outcome of Algorithm.doLayout: the resulting Graph, a result flag, and three flags
 * for whether vertex positions, vertex sizes and edge structures changed.
 */
using System;

namespace com.tormera.modules.nlayout.algorithm
{
	public interface ManagerResponse
	{
		void setGraph(com.tormera.modules.nlayout.graph.Graph graph);
		com.tormera.modules.nlayout.graph.Graph getGraph();
		bool wereVertexPositionsChanged();
		bool wereVertexSizesChanged();
		bool wereEdgeStructuresChanged();
		void setVertexPositionsChanged(bool vertexPositionsChanged);
		void setVertexSizesChanged(bool vertexSizesChanged);
		void setEdgeStructuresChanged(bool edgeStructuresChanged);
		bool isResult();
		void setResult(bool result);
	}
}
