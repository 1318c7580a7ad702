/*
 * Collects into a list each element that the subclass's elements iterator yields and its
 * checkCondition accepts, and returns that list as the result; the list keeps growing over
 * repeated runs.
 */
using System;
using java.util;
using com.tormera.modules.nlayout.graph;

namespace com.tormera.modules.impl.nlayout.graph.processor
{
	public abstract class ArrayPacker:GraphElementProcessor
	{
		public ArrayList myPackedArray;
		public abstract bool checkCondition(GraphElement graphElement);
		public abstract java.util.Iterator elements();
		public virtual void  doAction(GraphElement graphElement)
		{
			myPackedArray.add(graphElement);
		}
		public virtual System.Object getResult()
		{
			return myPackedArray;
		}
		public ArrayPacker()
		{
			myPackedArray = new ArrayList();
		}
	}
}
