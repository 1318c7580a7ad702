/*
 * Represents a finally block as a processing event: one constructor wraps an existing entity, the
 * other has the base block constructor build a "finally" element from the predecessor event, and
 * visitors are sent to visitFinallyBlock.
 */
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.DiagramInteraction.SDA.Events
{
	public class SdaFinallyBlockImpl : SdaAbstractBlockImpl, Elrevia.Together.OpenAPI3.SDA.Events.SdaFinallyBlock
	{
		public SdaFinallyBlockImpl(Entity initEntity)
		{
			CorrespondingElement = initEntity;
		}

		public SdaFinallyBlockImpl(SdaProcessingEventImpl predecessorEvent) : base(predecessorEvent,"finally")
		{
		}

		
		public override Elrevia.Together.OpenAPI3.SDA.SdaEventType Type
		{
			get
			{
				return Elrevia.Together.OpenAPI3.SDA.SdaEventType.FINALLY;
			}

		}

		public override System.Object accept(Elrevia.Together.OpenAPI3.SDA.SdaProcessingEventVisitor visitor, System.Object o)
		{
			return visitor.visitFinallyBlock(this, o);
		}
	}
}
