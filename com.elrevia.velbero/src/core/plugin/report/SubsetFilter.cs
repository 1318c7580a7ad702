/*
 * Filters a MessageList by copying every message that inSubset accepts into a new list sized to
 * the source count. The base inSubset accepts everything, so subclasses override it to narrow the
 * subset.
 */
using System;
using com.elrevia.velbero.core;
using com.elrevia.velbero.core.plugin.report;
namespace com.elrevia.velbero.core.plugin.report
{
	
	public abstract class SubsetFilter : IMessageFilter
	{
		public abstract System.String[] analyzersRequired();
		public abstract System.String description();
		public abstract IParameterRegistry getParameterRegistry();
		public abstract System.String name();
		public abstract void  setParameters(IParameterRegistry registry);
		
		public virtual MessageList apply(MessageList list)
		{
			int elements = list.elementsUsed();
			MessageList ml = new MessageList(elements);
			IReportMessage[] im = list.asArray();
			// The loop stops at elementsUsed because asArray returns the backing array, whose
			// trailing slots may be unused.
			for (int i = 0; i < elements; i++)
			{
				if (inSubset(im[i]))
				{
					ml.receive(im[i]);
				}
			}
			return ml;
		}
		
		virtual public bool inSubset(IReportMessage msg)
		{
			return true;
		}
	}
}
