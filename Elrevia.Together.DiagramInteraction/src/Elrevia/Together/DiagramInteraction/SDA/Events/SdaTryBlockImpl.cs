/*
 * Represents a try block as a processing event, either wrapping an existing entity or having the
 * base block constructor create a "try" element from the predecessor event, and sends visitors to
 * visitTryBlock.
 */
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.DiagramInteraction.SDA.Events
{
	public class SdaTryBlockImpl : SdaAbstractBlockImpl, Elrevia.Together.OpenAPI3.SDA.Events.SdaTryBlock
	{
		public SdaTryBlockImpl(Entity initEntity)
		{
			CorrespondingElement = initEntity;
		}

		public SdaTryBlockImpl(SdaProcessingEventImpl predecessorEvent) : base(predecessorEvent,"try")
		{
		}

		
		public override Elrevia.Together.OpenAPI3.SDA.SdaEventType Type
		{
			get
			{
				return Elrevia.Together.OpenAPI3.SDA.SdaEventType.TRY;
			}

		}

		public override System.Object accept(Elrevia.Together.OpenAPI3.SDA.SdaProcessingEventVisitor visitor, System.Object o)
		{
			return visitor.visitTryBlock(this, o);
		}
	}
}
