/*
 * Creates the request and option objects exchanged with the layout code. These are label-reset and
 * body-prediction requests for an edge, layout, partial and inner layout requests, a
 * ManagerResponse, and PrintOptions built from page and field sizes.
 */
using System;

namespace com.tormera.modules.nlayout.@event
{
	public interface EventFactory
	{
		com.tormera.modules.nlayout.@event.LabelsResetedRequest createLabelsResetedRequest(com.tormera.modules.nlayout.identification.GraphElementId edgeId);
		com.tormera.modules.nlayout.@event.BodyPredictionRequest createBodyPredictionRequest(com.tormera.modules.nlayout.identification.GraphElementId edgeId, java.awt.Point actionPoint, int movedElementNo, bool elementEssence);
		com.tormera.modules.nlayout.@event.LayoutRequest createLayoutRequest();
		/// <summary>
		/// This overload takes the algorithm name up front; the request also has setAlgorithmName,
		/// so the name can be given here or set on the request afterwards.
		/// </summary>
		com.tormera.modules.nlayout.@event.LayoutRequest createLayoutRequest(System.String algorithmName);
		com.tormera.modules.nlayout.@event.PartialLayoutRequest createPartialLayoutRequest();
		com.tormera.modules.nlayout.@event.InnerLayoutRequest createInnerLayoutRequest();
		com.tormera.modules.nlayout.@event.InnerLayoutRequest createInnerLayoutRequest(com.tormera.modules.nlayout.identification.GraphElementId parentId, System.String algorithmName);
		com.tormera.modules.nlayout.algorithm.ManagerResponse createManagerResponse();
		com.tormera.modules.nlayout.@event.PrintOptions createPrintOptions(java.awt.Dimension pageSize, java.awt.Dimension fieldSize);
	}
}
