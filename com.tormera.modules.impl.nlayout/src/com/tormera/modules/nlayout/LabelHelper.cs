/*
 * Declares a single operation that positions the labels belonging to a given Edge of the layout
 * graph.
 */
using System;
using java.util;
using java.awt;
using com.tormera.modules.nlayout;
using com.tormera.modules.nlayout.graph;
using com.tormera.modules.nlayout.graph.edge;
using com.tormera.modules.nlayout.graph.edge.affixment;
using com.tormera.modules.nlayout.geometry;
using com.tormera.modules.nlayout.identification;

namespace com.tormera.modules.nlayout
{
	public interface LabelHelper
	{
		void positionLabels(Edge edge);
	}
}
