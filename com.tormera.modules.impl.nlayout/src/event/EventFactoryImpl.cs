using System;
namespace com.tormera.modules.impl.nlayout.@event
{
	/// <summary>
	/// Default factory for event objects. Each method returns a new instance and passes arguments
	/// on unchecked.
	/// </summary>
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/tormera/modules/nlayout/event/EventFactory;")]
	public class EventFactoryImpl:com.tormera.modules.nlayout.@event.EventFactory
	{
		public virtual com.tormera.modules.nlayout.@event.LabelsResetedRequest createLabelsResetedRequest(com.tormera.modules.nlayout.identification.GraphElementId edgeId)
		{
			com.tormera.modules.nlayout.@event.LabelsResetedRequest request = new LabelsResetedRequestImpl(edgeId);
			return request;
		}

		/// <summary>AP create body prediction request</summary>
		public virtual com.tormera.modules.nlayout.@event.BodyPredictionRequest createBodyPredictionRequest(com.tormera.modules.nlayout.identification.GraphElementId edgeId, java.awt.Point actionPoint, int movedElementNo, bool elementEssence)
		{
			com.tormera.modules.nlayout.@event.BodyPredictionRequest request = new BodyPredictionRequestImpl(edgeId, actionPoint, movedElementNo, elementEssence);
			return request;
		}

		/// <summary>AP create request for layout, Properties of graph define it.</summary>
		public virtual com.tormera.modules.nlayout.@event.LayoutRequest createLayoutRequest()
		{
			// With no algorithm name given, the choice is left to the properties of the graph.
			com.tormera.modules.nlayout.@event.LayoutRequest request = new LayoutRequestImpl();
			return request;
		}

		/// <summary>AP Create request for layout with defined algorithm.</summary>
		public virtual com.tormera.modules.nlayout.@event.LayoutRequest createLayoutRequest(System.String algorithmName)
		{
			com.tormera.modules.nlayout.@event.LayoutRequest request = new LayoutRequestImpl(algorithmName);
			return request;
		}

		/// <summary>AP create partial layouting request</summary>
		public virtual com.tormera.modules.nlayout.@event.PartialLayoutRequest createPartialLayoutRequest()
		{
			com.tormera.modules.nlayout.@event.PartialLayoutRequest request = new PartialLayoutRequestImpl();
			return request;
		}

		/// <summary>AP create request for layout of child elements in parent element.</summary>
		public virtual com.tormera.modules.nlayout.@event.InnerLayoutRequest createInnerLayoutRequest()
		{
			com.tormera.modules.nlayout.@event.InnerLayoutRequest request = new InnerLayoutRequestImpl();
			return request;
		}

		/// <summary>AP Create request for layout of child elements in parent element.
		/// *
		/// * @param parentId parent element identifier.
		/// * @param algorithmName name of layout algorithm: what kind of layout do we need.</summary>
		public virtual com.tormera.modules.nlayout.@event.InnerLayoutRequest createInnerLayoutRequest(com.tormera.modules.nlayout.identification.GraphElementId parentId, System.String algorithmName)
		{
			com.tormera.modules.nlayout.@event.InnerLayoutRequest request = new InnerLayoutRequestImpl(parentId, algorithmName);
			return request;
		}

		/// <summary>AP create manager response</summary>
		public virtual com.tormera.modules.nlayout.algorithm.ManagerResponse createManagerResponse()
		{
			// The reply starts with every change flag false and a false result.
			com.tormera.modules.nlayout.algorithm.ManagerResponse response = new com.tormera.modules.impl.nlayout.algorithm.ManagerResponseImpl();
			return response;
		}

		/// <summary>AP create print options</summary>
		public virtual com.tormera.modules.nlayout.@event.PrintOptions createPrintOptions(java.awt.Dimension pageSize, java.awt.Dimension fieldSize)
		{
			com.tormera.modules.nlayout.@event.PrintOptions printOptions = new PrintOptionsImpl(pageSize, fieldSize);
			return printOptions;
		}
	}
}
