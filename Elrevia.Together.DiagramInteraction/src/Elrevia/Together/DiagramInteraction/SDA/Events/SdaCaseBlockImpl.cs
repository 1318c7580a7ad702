/*
 * Wraps a switch case block as an SDA processing event, either around an existing model entity or
 * as a new "case" block created after a predecessor event. Its Expression is read from and written
 * to the entity's properties, and accept dispatches to visitCaseBlock.
 */
using System;

using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.SDA;
using Elrevia.Together.OpenAPI3.SDA.Events;

namespace Elrevia.Together.DiagramInteraction.SDA.Events
{
	/// <summary>
	/// Summary description for SdaCaseBlockImpl.
	/// </summary>
	public class SdaCaseBlockImpl : SdaAbstractBlockImpl, SdaCaseBlock
	{
		public SdaCaseBlockImpl(Entity initEntity)
		{			
			CorrespondingElement = initEntity;
		}

		public SdaCaseBlockImpl(SdaProcessingEventImpl predecessorEvent) : 
			base(predecessorEvent, "case")
		{  }

		public string Expression
		{
			get
			{
				return getProperty(SdaProperties.EXPRESSION);
			}
			set
			{
				setProperty(SdaProperties.EXPRESSION, value);
			}
		}

		override public SdaEventType Type
		{
			get
			{
				return SdaEventType.SD_CASE;
			}
		}

        public override object accept(SdaProcessingEventVisitor visitor, object o)
		{
			return visitor.visitCaseBlock((SdaCaseBlock)this, o);
		}
	}
}
