/*
 * Concrete ElementsGroupingResponse that adds nothing, keeping GroupingResponseImpl's stored group
 * ids and result flag.
 */
namespace com.tormera.modules.impl.nlayout.@event
{
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/tormera/modules/nlayout/event/ElementsGroupingResponse;")]
	public class ElementsGroupingResponseImpl:GroupingResponseImpl, com.tormera.modules.nlayout.@event.ElementsGroupingResponse
	{
	}
}
