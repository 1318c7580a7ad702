/*
 * Declares how an Edge is built inside a parent Graph from an EdgeInfo record. It also declares
 * how an edge's location parameters are scanned from such a record, with a flag about correcting
 * invalid data.
 */
using System;

namespace com.tormera.modules.nlayout
{
	public interface EdgeHelper
	{
		com.tormera.modules.nlayout.graph.Edge createEdgeFromInfo(com.tormera.modules.nlayout.graph.Graph parentGraph, com.tormera.modules.nlayout.graph.info.EdgeInfo edgeInfo);
		com.tormera.modules.nlayout.graph.Edge scanEdgeLocationParametersFromInfo(com.tormera.modules.nlayout.graph.Graph parentGraph, com.tormera.modules.nlayout.graph.info.EdgeInfo edgeInfo, bool correctInvalidData);
	}
}
