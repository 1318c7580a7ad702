/*
 * Represents an if block as an SDA processing event, either around an existing entity or as a new
 * "if" block created after a predecessor. Expression goes through the entity's properties, and
 * accept routes visitors to visitConditionalBranching.
 */
using System;

using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.SDA;
using Elrevia.Together.OpenAPI3.SDA.Events;

namespace Elrevia.Together.DiagramInteraction.SDA.Events
{
    /// <summary>
    /// Summary description for SdaConditionalBranchingImpl.
    /// </summary>
    public class SdaConditionalBranchingImpl : SdaAbstractBlockImpl, SdaConditionalBranching
    {
        /// <summary>
        /// The else branch is held only in this object, not on the model entity, so a wrapper
        /// rebuilt from the entity starts with ElseEvent null until it is set again.
        /// </summary>
        private SdaElseEvent ms_optionalBranch;

        public SdaConditionalBranchingImpl(Entity initEntity)
        {
            CorrespondingElement = initEntity;
        }

        public SdaConditionalBranchingImpl(SdaProcessingEventImpl predecessorEvent) :
            base(predecessorEvent, "if")
        { }

        public SdaElseEvent ElseEvent
        {
            get
            {
                return ms_optionalBranch;
            }
            set
            {
                ms_optionalBranch = value;
            }
        }

        override public SdaEventType Type
        {
            get
            {
                return SdaEventType.SD_CONDITIONAL_BRANCHING;
            }
        }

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

        public override object accept(SdaProcessingEventVisitor visitor, object o)
        {
            return visitor.visitConditionalBranching((SdaConditionalBranching)this, o);
        }
    }
}
