/*
 * Represents a message between lifeline objects in a sequence diagram, either wrapping an existing
 * message entity or creating a new one. To create a message, the constructors first resolve the
 * source element, following a message link to its destination. createCorrespondingElement then
 * computes a row or chain offset and the activation columns of both ends before calling
 * InteractionModelUtil.CreateMessage. Most attributes are stored as string properties on the
 * corresponding element, the destination is fixed at construction, and Super lives only in memory.
 */
using System;
using System.Collections;
using Elrevia.SCI;
using Elrevia.Together.DiagramInteraction.Util;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Model.Utils;
using static Elrevia.Together.OpenAPI3.SCI.SciHelperAccess;
using Elrevia.Together.OpenAPI3.SDA;
using Elrevia.Together.OpenAPI3.SDA.Events;

namespace Elrevia.Together.DiagramInteraction.SDA.Events
{
	public class SdaMessageImpl : SdaProcessingEventImpl, Elrevia.Together.OpenAPI3.SDA.Events.SdaMessage
	{
		/// <summary>
		/// An initial message gets a chain offset and row 0, and a follow-up message gets a row
		/// inside its source activation and offset 0. For example, with three messages already in
		/// the diagram chain, an initial message gets offset 4.
		/// </summary>
		private Elrevia.Together.OpenAPI3.Model.Elements.Entity createCorrespondingElement(Elrevia.Together.OpenAPI3.Model.Elements.Entity sourceElement, Elrevia.Together.OpenAPI3.Model.Elements.Entity destinationElement, bool initialMessage)
		{
			int row = 0;
			int offset = 0;
			if (!initialMessage)
			{
				row = GetMsgRow(sourceElement);
			}
			else
			{
				offset = CalculateOffset(sourceElement);
			}
			int sourceLifeColum = CalculateColum(sourceElement);
			int destinationLifeColum = CalculateColum(destinationElement);
			return InteractionModelUtil.CreateMessage(sourceElement, destinationElement, offset, row, sourceLifeColum, destinationLifeColum);
		}

		private int GetMsgRow(Entity sourceElement)
		{
			Entity activation;
			// Walks up the parents from the source element until one has the Activation metaclass,
			// so the source may itself be that activation.
			for (activation=sourceElement;!"Activation".Equals(activation.getUniqueName().getMetaclass()); activation = activation.getParent());
			// The new message goes one row after the messages already in that activation; for
			// example, 2 existing messages give row 3.
			int msgRow = ((ICollection) InteractionModelUtil.CollectMessagesFromActivation(activation)).Count + 1;
			return msgRow;
		}

		private int CalculateOffset(Entity sourceElement)
		{
			ReferenceCollection refDiag = ModelSearchHelper.FindParentDiagram(sourceElement);
			System.Collections.IList messages = InteractionModelUtil.GetChainMessages(refDiag);
			int offset = ((ICollection) messages).Count + 1;
			return offset;
		}

		/// <summary>
		/// Counts the element's direct Activation children and adds one, so a lifeline with two
		/// activations gives column 3. The element must be a Container, or the cast throws.
		/// </summary>
		private int CalculateColum(Entity sourceElement)
		{
			int collumCount = 1;
			EntityEnumeration childEntities = ((Container) sourceElement).childEntities();
			while (childEntities.hasMoreElements())
			{
				Entity child = childEntities.next();
				if ("Activation".Equals(child.getUniqueName().getMetaclass()))
					collumCount++;
			}
			return collumCount;
		}

		public SdaMessageImpl(Entity message, SdaObjectImpl source, SdaObjectImpl destiantion)
		{
			Object = source;
			_destinationObject = destiantion;
			CorrespondingElement = message;
		}

		public SdaMessageImpl(Entity message, SdaProcessingEventImpl source, SdaObjectImpl destination)
		{
			_destinationObject = destination;
			Entity sourceElement = source.CorrespondingElement;
			if ("Message Link".Equals(sourceElement.getUniqueName().getMetaclass()))
			{
				sourceElement = ((Link) sourceElement).Destination as Entity;
			}

			CorrespondingElement = message;
		}

		public SdaMessageImpl(SdaObjectImpl source, SdaObjectImpl destiantion)
		{
			Object = source;
			_destinationObject = destiantion;
			CorrespondingElement = createCorrespondingElement(source.CorrespondingElement, destiantion.CorrespondingElement, true);
		}

		/// <summary>
		/// When the predecessor is a message, the sender is that message's destination, otherwise
		/// it is the predecessor's own object, so consecutive messages chain from lifeline to
		/// lifeline.
		/// </summary>
		public SdaMessageImpl(SdaProcessingEventImpl source, SdaObjectImpl destiantion)
		{
			if (source is SdaMessageImpl)
			{
				Object = ((SdaMessageImpl) source).DestinationObject;
			}
			else
			{
				Object = source.Object;
			}
			_destinationObject = destiantion;
			Entity sourceElement = source.CorrespondingElement;
			if ("Message Link".Equals(sourceElement.getUniqueName().getMetaclass()))
			{
				sourceElement = ((Link) sourceElement).Destination as Entity;
			}
			CorrespondingElement =createCorrespondingElement(sourceElement, destiantion.CorrespondingElement, false);
		}

		public System.String SendTime
		{
			get
			{
				return null;
			}

			set
			{
			}

		}


		public System.String Return
		{
			get
			{
				return getProperty("Return");
			}

			set
			{
				setProperty("Return", value);
			}

		}

		private readonly Elrevia.Together.OpenAPI3.SDA.SdaObject _destinationObject;
		public Elrevia.Together.OpenAPI3.SDA.SdaObject DestinationObject
		{
			get
			{
				return _destinationObject;
			}

		}


		/// <summary>
		/// Stored as Boolean.ToString text, and the getter compares against "True", so any other
		/// stored text reads as false.
		/// </summary>
		public bool Creation
		{
			get
			{
				return System.Boolean.TrueString.Equals(getProperty("Creation"));
			}

			set
			{
				setProperty("Creation", value.ToString());
			}

		}

		public System.String SequenceNumber
		{
			get
			{
				// Looks up this message's reference in its parent diagram and returns null when
				// the diagram holds no reference for it.
				ReferenceCollection refDiagram = ModelSearchHelper.FindParentDiagram(CorrespondingElement);
				Reference reference = refDiagram.FindReferenceForOrigin(CorrespondingElement);
				System.String sequenceNum = null;
				if (reference != null)
					sequenceNum = reference.getPropertyValue("SequenceNumber");
				return sequenceNum;
			}

		}

		public Elrevia.SCI.SciMethod Operation
		{
			get
			{
				Element bindedOper = InteractionModelUtil.GetBindedOperation(CorrespondingElement);
				return bindedOper == null ? null : SciHelper.FindSciElement(bindedOper) as SciMethod;
			}

			// Stores the operation as its model node's ID string, or "-1" when cleared; the getter
			// resolves the binding through InteractionModelUtil instead of reading this property.
			set
			{
				if (value != null)
				{
					Entity bindedOper = SciHelper.FindModelNode(value) as Entity;
					setProperty("OperationId", bindedOper.getUniqueName().getID().ToString());
				}
				else
				{
					setProperty("OperationId", "-1");
				}
			}

		}


		public System.String Name
		{
			get
			{
				return getProperty("$name");
			}

			set
			{
				setProperty("$name", value);
			}

		}


		public System.String OperationName
		{
			get
			{
				return getProperty("Operation");
			}

			set
			{
				setProperty("Operation", value);
			}

		}


		public bool Destruction
		{
			get
			{
				return System.Boolean.TrueString.Equals(getProperty("Destruction"));
			}

			set
			{
				setProperty("Destruction", value.ToString());
			}

		}


		/// <summary>
		/// Compares sender and destination with Equals, which throws when Object is null.
		/// </summary>
		public bool ToSelf
		{
			get
			{
				return Object.Equals(DestinationObject);
			}

		}


		public System.String Parameters
		{
			get
			{
				return getProperty("Arguments");
			}
			set
			{
				setProperty("Arguments", value);
			}
		}

		public override Elrevia.Together.OpenAPI3.SDA.SdaEventType Type
		{
			get
			{
				return Elrevia.Together.OpenAPI3.SDA.SdaEventType.MESSAGE;
			}

		}

		/// <summary>
		/// Kept only in this instance and never written to the element's properties.
		/// </summary>
		private bool _super;
		public bool Super
		{
			get
			{
				return _super;
			}
			set
			{
				_super = value;
			}
		}

		public override System.Object accept(Elrevia.Together.OpenAPI3.SDA.SdaProcessingEventVisitor visitor, System.Object o)
		{
			return visitor.visitMessage(this, o);
		}
	}
}
