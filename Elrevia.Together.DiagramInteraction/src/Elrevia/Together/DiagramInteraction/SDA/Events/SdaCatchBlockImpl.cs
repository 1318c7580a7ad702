/*
 * Wraps a catch block as an SDA processing event, either around an existing entity or as a new
 * "catch" block created after a predecessor. Parameter lives on the entity's PARAMETER property,
 * and accept routes visitors to visitCatchBlock.
 */
using System;

using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.SDA;
using Elrevia.Together.OpenAPI3.SDA.Events;

namespace Elrevia.Together.DiagramInteraction.SDA.Events
{
	/// <summary>
	/// Summary description for SdaCatchBlockImpl.
	/// </summary>
	public class SdaCatchBlockImpl : SdaAbstractBlockImpl, SdaCatchBlock
	{
		public SdaCatchBlockImpl(Entity initEntity)
		{			
			CorrespondingElement = initEntity;
		}

        public SdaCatchBlockImpl(SdaProcessingEventImpl predecessorEvent) : 
				base(predecessorEvent, "catch")
		{  }

		public string Parameter
		{
			get
			{
				return getProperty(SdaProperties.PARAMETER);
			}
			set
			{
				setProperty(SdaProperties.PARAMETER, value);
			}
		}

		override public SdaEventType Type
		{
			get
			{
				return SdaEventType.SD_CATCH;
			}
		}

        public override object accept(SdaProcessingEventVisitor visitor, object o)
		{
			return visitor.visitCatchBlock((SdaCatchBlock)this, o);
		}
	}
}
