/*
 * An Edge whose ends may be any GraphElement rather than only vertices; startIsVertex and
 * endIsVertex tell which kind each end is, and getCopyWithObjects takes replacement start and end
 * elements.
 */
using System;

namespace com.tormera.modules.nlayout.graph
{
	public interface SemiEdge : com.tormera.modules.nlayout.graph.Edge, com.tormera.modules.nlayout.graph.GraphElement
	{
		bool startIsVertex();
		bool endIsVertex();
		com.tormera.modules.nlayout.graph.SemiEdge getCopyWithObjects(com.tormera.modules.nlayout.graph.GraphElement incidentStart, com.tormera.modules.nlayout.graph.GraphElement incidentEnd);
		void updateSomeEnds(bool updateStart, bool updateEnd);
	}
}
