/*
 * Represents a switch block as a processing event. It either wraps an existing entity or lets the
 * base block constructor create a "switch" element from the predecessor, and it keeps its selector
 * text in the EXPRESSION property.
 */
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.DiagramInteraction.SDA.Events
{
	public class SdaSwitchBlockImpl : SdaAbstractBlockImpl, Elrevia.Together.OpenAPI3.SDA.Events.SdaSwitchBlock
	{
		public SdaSwitchBlockImpl(Entity initEntity)
		{
			CorrespondingElement = initEntity;
		}

		/// <summary>
		/// The predecessor itself, not its parent, goes to the base constructor.
		/// </summary>
		public SdaSwitchBlockImpl(SdaProcessingEventImpl predecessorEvent) : base(predecessorEvent,"switch") 
		{
		}

		
		public string Expression
		{
			get
			{
				return getProperty(Elrevia.Together.OpenAPI3.SDA.SdaProperties.EXPRESSION);
			}

			set
			{
				setProperty(Elrevia.Together.OpenAPI3.SDA.SdaProperties.EXPRESSION, value);
			}

		}

		public override Elrevia.Together.OpenAPI3.SDA.SdaEventType Type
		{
			get
			{
				return Elrevia.Together.OpenAPI3.SDA.SdaEventType.SWITCH;
			}

		}

		public override object accept(Elrevia.Together.OpenAPI3.SDA.SdaProcessingEventVisitor visitor, object o)
		{
			return visitor.visitSwitchBlock(this, o);
		}
	}
}
