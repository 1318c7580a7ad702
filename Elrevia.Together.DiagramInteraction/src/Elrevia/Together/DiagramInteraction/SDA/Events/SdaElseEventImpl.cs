/*
 * Wraps an else branch of a sequence diagram as a processing event. It either wraps an existing
 * entity or creates a new "else" block under the predecessor's parent, and it then links itself to
 * that predecessor when the predecessor is a conditional branching event.
 */
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.DiagramInteraction.SDA.Events
{
	public class SdaElseEventImpl : SdaAbstractBlockImpl, Elrevia.Together.OpenAPI3.SDA.Events.SdaElseEvent
	{
		public SdaElseEventImpl(Entity initEntity)
		{
			CorrespondingElement = initEntity;
		}

		public SdaElseEventImpl(SdaProcessingEventImpl predecessorEvent) : base(predecessorEvent.ParentProcessingEvent as SdaProcessingEventImpl,"else")
		{
			// Only a conditional branching predecessor gets its ElseEvent set to this block; any
			// other predecessor is left unchanged.
			if (predecessorEvent is SdaConditionalBranchingImpl)
			{
				SdaConditionalBranchingImpl branchingEvent = (SdaConditionalBranchingImpl) predecessorEvent;
				branchingEvent.ElseEvent = this;
			}
		}

		
		public override Elrevia.Together.OpenAPI3.SDA.SdaEventType Type
		{
			get
			{
				return Elrevia.Together.OpenAPI3.SDA.SdaEventType.ELSE;
			}

		}

		public override System.Object accept(Elrevia.Together.OpenAPI3.SDA.SdaProcessingEventVisitor visitor, System.Object o)
		{
			return visitor.visitElseEvent(this, o);
		}
	}
}
