/*
 * Supplies a default condition that accepts any non-null element, so doAction never receives null
 * when run through GraphElementProcessorUser.process; subclasses supply the elements, action and
 * result.
 */
using System;
using com.tormera.modules.nlayout.graph;

namespace com.tormera.modules.impl.nlayout.graph.processor
{
	public abstract class SequenceTraverser : GraphElementProcessor
	{
		public abstract void  doAction(GraphElement graphElement);
		public abstract System.Object getResult();
		public abstract java.util.Iterator elements();
		public virtual bool checkCondition(GraphElement graphElement)
		{
			return (graphElement != null);
		}
		public SequenceTraverser()
		{
		}
	}
}
