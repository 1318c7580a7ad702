/*
 * Represents the default branch of a switch as an SDA processing event, either wrapping an
 * existing entity or creating a new "default" block after a predecessor. It carries no expression
 * of its own; Type reports SD_DEFAULT and accept routes visitors to visitDefault.
 */
using System;

using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.SDA;
using Elrevia.Together.OpenAPI3.SDA.Events;

namespace Elrevia.Together.DiagramInteraction.SDA.Events
{
    /// <summary>
    /// Summary description for SdaDefaultBlockImpl.
    /// </summary>
    public class SdaDefaultBlockImpl : SdaAbstractBlockImpl, SdaDefaultBlock
    {
        public SdaDefaultBlockImpl(Entity initEntity)
        {
            CorrespondingElement = initEntity;
        }

        public SdaDefaultBlockImpl(SdaProcessingEventImpl predecessorEvent) :
            base(predecessorEvent, "default")
        { }

        override public SdaEventType Type
        {
            get
            {
                return SdaEventType.SD_DEFAULT;
            }
        }

        public override object accept(SdaProcessingEventVisitor visitor, object o)
        {
            return visitor.visitDefault((SdaDefaultBlock)this, o);
        }
    }
}
