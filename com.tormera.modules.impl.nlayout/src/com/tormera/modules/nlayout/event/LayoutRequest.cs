/*
 * Input of a layout run: the algorithm name, print options, a visible-area proportion, the list of
 * elements to save, and an InfoStore of created elements, with a test for whether there are none.
 */
using System;
using InfoStore = com.tormera.modules.nlayout.graph.info.InfoStore;
using PrintOptions = com.tormera.modules.nlayout.@event.PrintOptions;

namespace com.tormera.modules.nlayout.@event
{
	public interface LayoutRequest
	{
		PrintOptions getPrintOptions();
		void setPrintOptions(PrintOptions printOptions);
		System.String getAlgorithmName();
		void setAlgorithmName(System.String algorithmName);
		double getVisibleAreaProportion();
		void setVisibleAreaProportion(double visibileAreaProportion);
		java.util.List getElementsToSave();
		void setElementsToSave(java.util.List elementsToSafe);
		InfoStore getCreatedElements();
		void setCreatedElements(InfoStore createdElements);
		bool thereAreNoCreatedElements();
	}
}
