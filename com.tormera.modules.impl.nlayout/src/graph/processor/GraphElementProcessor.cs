using com.tormera.modules.nlayout.graph;

namespace com.tormera.modules.impl.nlayout.graph.processor
{
	/// <summary>
	/// An action over a sequence of graph elements, run by GraphElementProcessorUser.process.
	/// </summary>
	public interface GraphElementProcessor
	{
		java.util.Iterator elements();
		bool checkCondition(GraphElement graphElement);
		void doAction(GraphElement graphElement);
		object getResult();
	}
}
