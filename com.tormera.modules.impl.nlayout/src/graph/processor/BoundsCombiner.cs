/*
 * Gathers the bounds of each non-null element and skips elements whose bounds are null. Its result
 * is BoxInfo.joinBoxes over all gathered rectangles.
 */
using System;
using java.util;
using com.tormera.modules.nlayout.graph;
using com.tormera.modules.nlayout.geometry;

namespace com.tormera.modules.impl.nlayout.graph.processor
{
	public abstract class BoundsCombiner : SequenceTraverser
	{
		public ArrayList myBounds;
		public abstract override java.util.Iterator elements();
		public override void  doAction(GraphElement graphElement)
		{
			java.awt.Rectangle rect = graphElement.getBounds();
			if (rect != null)
			{
				myBounds.add(rect);
			}
		}
		public override System.Object getResult()
		{
			return BoxInfo.joinBoxes(myBounds);
		}
		public BoundsCombiner()
		{
			myBounds = new ArrayList();
		}
	}
}
