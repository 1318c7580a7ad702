/*
 * Input for predicting an edge body: the edge id, an action point, a moved element number and an
 * essence flag.
 */
using System;
using com.tormera.modules.nlayout.identification;

namespace com.tormera.modules.nlayout.@event
{
	public interface BodyPredictionRequest
	{
		java.awt.Point getActionPoint();
		int getMovedElementNo();
		bool getElementEssence();
		com.tormera.modules.nlayout.identification.GraphElementId getEdgeId();
	}
}
