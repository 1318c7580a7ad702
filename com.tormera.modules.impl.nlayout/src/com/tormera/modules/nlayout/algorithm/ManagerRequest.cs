/*
 * Carries the input of one Algorithm.doLayout call: the Graph to lay out, the PropertyManager with
 * the user's settings, PrintOptions, the DiagramType and a visible-area proportion. Each part has
 * a getter and a matching setter.
 */
using System;

namespace com.tormera.modules.nlayout.algorithm
{
	public interface ManagerRequest
	{
		void setPropertyManager(com.tormera.modules.nlayout.adjustment.PropertyManager propertyManager);
		com.tormera.modules.nlayout.adjustment.PropertyManager getPropertyManager();
		void setGraph(com.tormera.modules.nlayout.graph.Graph graph);
		com.tormera.modules.nlayout.graph.Graph getGraph();
		void setPrintOptions(com.tormera.modules.nlayout.@event.PrintOptions printOptions);
		com.tormera.modules.nlayout.@event.PrintOptions getPrintOptions();
		com.tormera.modules.nlayout.uml.DiagramType getDiagramType();
		void setDiagramType(com.tormera.modules.nlayout.uml.DiagramType diagramType);
		double getVisibleAreaProportion();
		void setVisibleAreaProportion(double visibleAreaProportion);
	}
}
