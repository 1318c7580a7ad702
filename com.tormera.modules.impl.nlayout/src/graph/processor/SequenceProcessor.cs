/*
 * Base for traversals run only for the side effects of doAction; getResult always yields null, and
 * the inherited condition filters out null elements.
 */
using System;
using com.tormera.modules.nlayout.graph;

namespace com.tormera.modules.impl.nlayout.graph.processor
{
	public abstract class SequenceProcessor : SequenceTraverser
	{
		public abstract override void  doAction(GraphElement graphElement);
		public abstract override java.util.Iterator elements();
		public override System.Object getResult()
		{
			System.Object result = null;
			return result;
		}
		public SequenceProcessor()
		{
		}
	}
}
