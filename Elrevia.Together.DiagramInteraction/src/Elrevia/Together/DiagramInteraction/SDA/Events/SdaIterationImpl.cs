/*
 * Represents a loop block (for, do-while, while or foreach) as a processing event whose Type
 * reports the loop kind chosen at construction. One constructor wraps an existing entity and only
 * maps the loop kind. The other makes the predecessor the parent and creates a new element whose
 * activity type name matches the loop kind. The loop's condition text is read and written through
 * the EXPRESSION property of the corresponding element.
 */
using System;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.SDA;
using Elrevia.Together.OpenAPI3.SDA.Events;

namespace Elrevia.Together.DiagramInteraction.SDA.Events
{
	public class SdaIterationImpl : SdaAbstractBlockImpl, Elrevia.Together.OpenAPI3.SDA.Events.SdaIteration
	{
    
		public SdaIterationImpl(Entity initEntity, Elrevia.Together.OpenAPI3.SDA.Events.IterationType type)
		{
			CorrespondingElement = initEntity;
			// An IterationType outside these four cases leaves iterationType at the enum's default
			// (zero) value.
			switch (type)
			{
				case Elrevia.Together.OpenAPI3.SDA.Events.IterationType.FOR:
					iterationType=SdaEventType.FOR;
					break;
				case Elrevia.Together.OpenAPI3.SDA.Events.IterationType.DO_WHILE:
					iterationType=SdaEventType.DO_WHILE;
					break;
				case Elrevia.Together.OpenAPI3.SDA.Events.IterationType.WHILE:
					iterationType=SdaEventType.WHILE;
					break;
				case Elrevia.Together.OpenAPI3.SDA.Events.IterationType.FOR_EACH:
					iterationType=SdaEventType.FOREACH;
					break;
			}
		}

		public SdaIterationImpl(SdaProcessingEventImpl predecessorEvent, Elrevia.Together.OpenAPI3.SDA.Events.IterationType type)
		{
			// Unlike the other block constructors, which pass the predecessor to base, this one
			// sets the parent directly before creating its element.
			ParentProcessingEvent = predecessorEvent;
			System.String activityTypeName = "";
			switch (type)
			{
			
				case Elrevia.Together.OpenAPI3.SDA.Events.IterationType.FOR:
					activityTypeName = "for";
					iterationType=SdaEventType.FOR;
					break;
				case Elrevia.Together.OpenAPI3.SDA.Events.IterationType.DO_WHILE:
					activityTypeName = "do_while";
					iterationType=SdaEventType.DO_WHILE;
					break;
				case Elrevia.Together.OpenAPI3.SDA.Events.IterationType.WHILE:
					activityTypeName = "while";
					iterationType=SdaEventType.WHILE;
					break;
				case Elrevia.Together.OpenAPI3.SDA.Events.IterationType.FOR_EACH:
					activityTypeName = "foreach";
					iterationType=SdaEventType.FOREACH;
					break;
			}
			// The new element is created relative to the predecessor's corresponding element,
			// using the lower-case name picked above; for example, FOR_EACH gives "foreach".
			CorrespondingElement = createCorrespondingElement(predecessorEvent.CorrespondingElement, activityTypeName);
		}

		
		public System.String Expression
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

		/// <summary>
		/// Set only by a constructor and returned by Type; it has no setter.
		/// </summary>
		private SdaEventType iterationType;
		public override Elrevia.Together.OpenAPI3.SDA.SdaEventType Type
		{
			get
			{
				return iterationType;
			}

		}

		public override System.Object accept(Elrevia.Together.OpenAPI3.SDA.SdaProcessingEventVisitor visitor, System.Object o)
		{
			return visitor.visitIteration(this, o);
		}
	}
}
