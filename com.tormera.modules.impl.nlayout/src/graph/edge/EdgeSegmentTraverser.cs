using System;

namespace com.tormera.modules.impl.nlayout.graph.edge
{
	
	using com.tormera.modules.nlayout.graph.edge;
	using com.ms.vjsharp.lang;
	using com.ms.vjsharp.cor;
	
	/// <summary>
	/// Base for actions run over an edge's segments; subclasses gather their outcome in getResult.
	/// </summary>
	[JavaInterfaces("1;com/tormera/modules/nlayout/graph/edge/EdgeSegmentActor;")]
	public abstract class EdgeSegmentTraverser:EdgeSegmentActor
	{
		public abstract  void  doAction(java.util.Iterator segmentsIterator, EdgeSegment curSegment);
		
		public abstract  System.Object getResult();
		
		/// <summary> Checks  wether  the  action  is  applicable to  the  currently   choosen
		/// edge
		/// </summary>
		/// <param name="segment">a  segment the traverser  will to execute
		/// </param>
		/// <returns> result wether the action is  valid of  not
		/// </returns>
		public virtual bool checkCondition(EdgeSegment segment)
		{
			// Only null is rejected; subclasses can narrow the condition further.
			int temp_int;
			if (segment == null)
			{
				temp_int = 0;
			}
			else
			{
				temp_int = 1;
			}
			bool temp_boolean = (temp_int != 0);
			return temp_boolean;
		}
		[JavaFlags(4227076)]
		[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public virtual object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
		
		[JavaFlags(4227073)]
		public override string ToString()
		{
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}
	}
}
