/*
 * Drives a processor by taking its elements iterator and calling doAction, in iteration order, on
 * each element that checkCondition accepts. A null processor or a null iterator does nothing, and
 * getResult is left for the caller.
 */
namespace com.tormera.modules.impl.nlayout.graph.processor
{
	public abstract class GraphElementProcessorUser
	{
		public static void  process(GraphElementProcessor graphElementProcessor)
		{
			if (graphElementProcessor == null)
			{
				return ;
			}
			java.util.Iterator elements = graphElementProcessor.elements();
			if (elements != null)
			{
				while (elements.hasNext())
				{
					com.tormera.modules.nlayout.graph.GraphElement graphElement = (com.tormera.modules.nlayout.graph.GraphElement) elements.next();
					if (graphElementProcessor.checkCondition(graphElement))
					{
						graphElementProcessor.doAction(graphElement);
					}
				}
			}
		}
		public GraphElementProcessorUser()
		{
		}
	}
}
