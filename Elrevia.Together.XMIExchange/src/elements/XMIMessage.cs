/*
 * Converts a sequence-diagram message between the model and XMI 1.1 in both directions. On export,
 * the constructor fixes the XMI id and writeXMI11Element writes a UML Message element with its
 * sender, receiver, action reference, synchronization stereotype and tagged values. On import, a
 * default-constructed instance collects sender, receiver and action ids through setProperty and
 * setReference; createRwiElement then resolves them through XMI11Import and creates a "Message
 * Link" between the two elements. The message's operation is held as a child "Dependency Link"
 * whose destination is the operation: setMessageOperation creates it and getMessageOperation reads
 * it.
 */
using System;

using Elrevia.Together.XMIExchange.util;
using Elrevia.Together.OpenAPI3.Model;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using com.ms.vjsharp;

namespace Elrevia.Together.XMIExchange.elements
{
	/// <summary>
	/// Wraps one message link (myElement) for XMI exchange; the sender, receiver, connection and
	/// action fields hold XMI ids, not model entities.
	/// </summary>
	public class XMIMessage : XMIElementImpl
	{
		/// <summary>
		/// Element and role tag names written in the UML namespace around the message.
		/// </summary>
		public const System.String MESSAGE                 = "Message";
		public const System.String MESSAGE_SENDER          = "Message.sender";
		public const System.String MESSAGE_RECEIVER        = "Message.receiver";
		public const System.String MESSAGE_COMMUNICATIONCONNECTION = "Message.communicationConnection";
		public const System.String MESSAGE_ACTION          = "Message.action";

		public const System.String STYLE_MESSAGE = "Message, SQN= ";
		/// <summary>
		/// Stereotype names that writeXMI11Element and createRwiElement map to and from the
		/// "Synchronization" property codes below, for example "3" becomes "balking" on export and
		/// "balking" becomes "3" on import.
		/// </summary>
		public const System.String SYNCHRONIZATION_SYNCHRONOUS = "synchronous";
		public const System.String SYNCHRONIZATION_ASYNCHRONOUS = "asynchronous";
		public const System.String SYNCHRONIZATION_BALKING = "balking";
		public const System.String SYNCHRONIZATION_TIMEOUT = "timeout";
		public const System.String SYNCHRONOUS = "1";
		public const System.String ASYNCHRONOUS = "2";
		public const System.String WAIT = "3";
		public const System.String NOWAIT = "4";

		//--------------------------------------------------
		// interface XMIElementIdRef
		//--------------------------------------------------
		public const int ROLE_SENDER    = 1;
		/// <summary>
		/// ROLE_SENDER through ROLE_ACTION are the role codes setReference dispatches on; any other
		/// code is ignored.
		/// </summary>
		public const int ROLE_RECEIVER  = 2;
		public const int ROLE_CONNECTION= 3;
		public const int ROLE_ACTION    = 4;

		/// <summary>
		/// Tag names given to the Creation and Destruction tagged values that are attached to the
		/// receiver's id in the TCC-specific export.
		/// </summary>
		public const System.String MESSAGE_CREATED = "created";
		public const System.String MESSAGE_DESTROYED = "destroyed";

		/// <summary>
		/// XMI ids gathered during import or computed during export; name is the imported message
		/// label and stays null until a "name" property arrives.
		/// </summary>
		private System.String sender;
		private System.String name;
		private System.String receiver;
		private System.String connectionID;
		private System.String actionID;

		//--------------------------------------------------
		// target diagram
		//--------------------------------------------------
		private Entity rwiDiagram;

		/// <summary>
		/// Import constructor: the id fields start empty, not null, so the diagnostics and lookups
		/// in createRwiElement see a string even if no reference was set.
		/// </summary>
		public XMIMessage() : base()
		{
			sender = "";
			receiver = "";
			connectionID = "";
			actionID = "";
		}

		/// <summary>
		/// Export constructor: the id comes from XMI11Export.getModelID, so it matches the ids
		/// other exported elements use to refer to this message.
		/// </summary>
		public XMIMessage(XMLWriter writer, Entity element, XMIDiagram diagram,
				System.String connectionID) : base(writer, element, diagram)
		{
			Diagnostic.print("XMIMessage");
			myName = MESSAGE;
			myID = XMI11Export.getModelID(element);
			this.connectionID = connectionID;
			this.writeTaggedValues();
		}

    /// <summary>
    /// Returns the destination of the first child whose metaclass is "Dependency Link", or null
    /// when the message has no such child; later dependency links are never looked at.
    /// </summary>
    private Entity getMessageOperation()
    {
      Entity     rhsresult = null;
      EntityEnumeration enumeration = ((Container) myElement).childEntities();

      while (enumeration.hasMoreElements())
      {
        // The operation is linked to the message with a dependency link, which name is "Dependency Link".
				Entity child = enumeration.next();
        // The comparison is made on the child's unique-name metaclass, and each child is cast to
        // Element, so every child must support that cast.
        if (com.ms.vjsharp.lang.StringImpl.equals("Dependency Link", ((Element) child).getUniqueName().getMetaclass()))
        {
          rhsresult = (Entity) ((Link) child).Destination;
          break;
        }
      }
      Entity	rhsentity = rhsresult;
      return rhsentity;
    }

    /// <summary>
    /// Links the message to an operation by creating a child "Dependency Link" from the message to
    /// rwiOperation, the structure getMessageOperation reads back; if the container refuses the
    /// link, only a diagnostic is printed.
    /// </summary>
    private void setMessageOperation(Entity rwiOperation)
    {
      // create a dependency link between the message and the operation
      Elrevia.Together.OpenAPI3.Model.Elements.Model   model         = myElement.getModel();
      Entity  entityTemplate= model.createEntityTemplate();
			// Source and Destination are passed to the template as the decimal text of each
			// entity's unique-name id.
			System.String sourceID      = new java.lang.Integer(((Entity) myElement).getUniqueName().getID()).ToString();
			System.String destinationID = new java.lang.Integer(((Entity) rwiOperation).getUniqueName().getID()).ToString();
      entityTemplate.setPropertyValue("Source", sourceID);
      entityTemplate.setPropertyValue("Destination", destinationID);

      if (((Container) myElement).canCreateChildEntity("Dependency Link", entityTemplate))
      {
        Entity entity1 = ((Container) myElement).createChildEntity("Dependency Link", entityTemplate);
        Diagnostic.print("setMessageOperation " + rwiOperation.getPropertyValue("$name"));
			}
			else
			{
        Diagnostic.print("Can't set operation");
			}
    }

		/// <summary>
		/// Writes the Message start tag and attributes, closes it, writes the nested role and
		/// action references and the DOM content, ends the tag, and only then queues stereotypes
		/// and tagged values with XMI11Export so they are written outside the Message element.
		/// </summary>
		public override void writeXMI11Element()
		{
			base.writeXMI11Element();			
			// The element must be a Link here; the cast throws for any other entity.
			Link		rwiMessage		  = (Link)myElement;
			System.String	name;
			System.String	labelName;
      Entity	rwiEntity;
      Entity	rwiLifeLine;
			// Sender and receiver are the nearest "Object" ancestors of the link's two ends, so a
			// message attached to a lifeline is exported as referring to the object that owns it.
			Entity	rwiEntitySender	  = (Entity) Elrevia.Together.XMIExchange.util.InterchangeUtils.findParentElement (rwiMessage.Source, "Object");
			Entity	rwiEntityReceiver = (Entity) Elrevia.Together.XMIExchange.util.InterchangeUtils.findParentElement (rwiMessage.Destination, "Object");

			name = myElement.getPropertyValue("$name");
			Diagnostic.print("Writing out " + myName + ", name = " + name + ", id = " + myID);

			sender = XMI11Export.getModelID(rwiEntitySender);
			receiver = XMI11Export.getModelID(rwiEntityReceiver);

			myWriter.writeStartTag("UML", myName);
			myWriter.writeAttribute("xmi.id", myID);
			// If the rendered label is null or empty, the name of the linked operation is used
			// instead; with no operation either, labelName stays null or empty.
			labelName = myElement.getPropertyValue("@label");  // this property contains the rendered text.
			if (labelName == null || labelName.Length == 0)
			{
				// retrieve the name of the action
				rwiEntity = getMessageOperation();
				if (rwiEntity != null)
				{
					labelName = ((PropertyMap) rwiEntity).getPropertyValue("$name");
				}
			}
			myWriter.writeAttribute("name", labelName, true);
			myWriter.writeAttribute("visibility", visibilityValue());
			myWriter.writeAttribute("isSpecification", isSpecificationValue());
			
			// In the default mode sender and receiver are attributes; in the isUnisysExport mode
			// they are written after the start tag is closed, as nested ClassifierRole references.
			if (!XMI11Export.isUnisysExport())
			{
				myWriter.writeAttribute("sender", sender);
				myWriter.writeAttribute("receiver", receiver);
			}
			writeStereotype();
			myWriter.writeCloseBrasket();
			if (XMI11Export.isUnisysExport())
			{ 
				// as sender
				myWriter.writeStartTag("UML", MESSAGE_SENDER, true);
				myWriter.writeStartTag("Behavioral_Elements.Collaborations.ClassifierRole");
				myWriter.writeAttribute("xmi.idref", sender);
				myWriter.writeCloseBrasket(true);
				myWriter.writeEndTag("UML", MESSAGE_SENDER);
				
				// as receiver
				myWriter.writeStartTag("UML", MESSAGE_RECEIVER, true);
				myWriter.writeStartTag("Behavioral_Elements.Collaborations.ClassifierRole");
				myWriter.writeAttribute("xmi.idref", receiver);
				myWriter.writeCloseBrasket(true);
				myWriter.writeEndTag("UML", MESSAGE_RECEIVER);
			}
				
			// as actions
			rwiLifeLine = getMessageOperation();
			if (rwiLifeLine != null)
			{
				myWriter.writeStartTag("UML", MESSAGE_ACTION, true);
				XMIAction action= new XMIAction(myWriter, rwiLifeLine); 
				XMI11Export.addAction(action);
				System.String id= action.getId();
				if (XMI11Export.isUnisysExport())
				{
					myWriter.writeStartTag("Behavioral_Elements.Common_Behavior.Action");
					myWriter.writeAttribute("xmi.idref", id);
					myWriter.writeCloseBrasket(true);
				}
				else
				{
					myWriter.writeStartTag("UML", "Action");
					myWriter.writeAttribute("xmi.idref", id);
					myWriter.writeCloseBrasket(true);
				}
				myWriter.writeEndTag("UML", MESSAGE_ACTION);
			}

			// Maps the "Synchronization" code to a stereotype name; a value outside "1" to "4", or
			// no value, adds no stereotype.
			System.String	commaSeparatedListOfStereotype = null;
			System.String	value = myElement.getPropertyValue("Synchronization");
			if (com.ms.vjsharp.lang.StringImpl.equals(SYNCHRONOUS, value))
			{
				commaSeparatedListOfStereotype = SYNCHRONIZATION_SYNCHRONOUS;
			}
			if (com.ms.vjsharp.lang.StringImpl.equals(ASYNCHRONOUS, value))
			{
				commaSeparatedListOfStereotype = SYNCHRONIZATION_ASYNCHRONOUS;
			}
			if (com.ms.vjsharp.lang.StringImpl.equals(WAIT, value))
			{
				commaSeparatedListOfStereotype = SYNCHRONIZATION_BALKING;
			}
			if (com.ms.vjsharp.lang.StringImpl.equals(NOWAIT, value))
			{
				commaSeparatedListOfStereotype = SYNCHRONIZATION_TIMEOUT;
			}
			if (commaSeparatedListOfStereotype != null)
			{
				XMI11Export.addStereotype(new XMIStereotype(myWriter,
											commaSeparatedListOfStereotype, MESSAGE, myID));
			}

			// Element content is produced by Entity2DOM from this wrapper and written before the
			// end tag.
			myWriter.write(new Elrevia.Together.XMIExchange.util.Entity2DOM(this).ToString());
			myWriter.writeEndTag("UML", myName);
			
			// These tagged values are attached to the message's own id.
			XMI11Export.addTaggedValue(myElement, myWriter, myID, "@label");
			XMI11Export.addTaggedValue(myElement, myWriter, myID, "Arguments");
			XMI11Export.addTaggedValue(myElement, myWriter, myID, "$condition");
			XMI11Export.addTaggedValue(myElement, myWriter, myID, "Iteration");
			XMI11Export.addTaggedValue(myElement, myWriter, myID, "Return");
			XMI11Export.addTaggedValue(myElement, myWriter, myID, "ExecutionTime");
			
			// Destruction, Creation and ReturnArrow are exported only when the property equals the
			// text BooleanUtil gives for true.
			if (com.ms.vjsharp.lang.StringImpl.equals(BooleanUtil.toPropertyValue(true), myElement.getPropertyValue("Destruction")))
			{
				XMI11Export.addTaggedValue(new XMITaggedValue(myWriter, myID, "Destruction", "true"));
			}
			if (com.ms.vjsharp.lang.StringImpl.equals(BooleanUtil.toPropertyValue(true), myElement.getPropertyValue("Creation")))
			{
				XMI11Export.addTaggedValue(new XMITaggedValue(myWriter, myID, "Creation", "true"));
			}
			if (com.ms.vjsharp.lang.StringImpl.equals(BooleanUtil.toPropertyValue(true), myElement.getPropertyValue("ReturnArrow")))
			{
				XMI11Export.addTaggedValue(new XMITaggedValue(myWriter, myID, "ReturnArrow", ""));
			}

			// In the TCC-specific export, Destruction and Creation are added a second time,
			// attached to the receiver's id with the created or destroyed tag, so they describe
			// the target object rather than the message.
			if (XMI11Export.isTCCSpecificExport())
			{
				// Export attributes containing additional information as Together tagged values.
				
				// destruction = target of this message is deleted
				if (myElement.hasPropertyValue("Destruction", "True"))
				{
					XMITaggedValue destruction = new XMITaggedValue(myWriter, receiver, "Destruction", java.lang.Boolean.TRUE.ToString());
					destruction.setTag(MESSAGE_DESTROYED);
					XMI11Export.addTaggedValue(destruction);
				}

				// Creation of the target of this message is at this point
				if (myElement.hasPropertyValue("Creation", "True"))
				{
					XMITaggedValue creation = new XMITaggedValue(myWriter, receiver, "Creation", java.lang.Boolean.TRUE.ToString());
					creation.setTag(MESSAGE_CREATED);
					XMI11Export.addTaggedValue(creation);
				}
				if (myElement.hasPropertyValue("NonatomicDelivery", "True"))
				{
					XMITaggedValue	nonatomicDelivery = new XMITaggedValue(myWriter, myID, "NonatomicDelivery", "15");
					XMI11Export.addTaggedValue(nonatomicDelivery);
				}
			}

			return;
		}

		/// <summary>
		/// Import setter: a null value is ignored, unknown names are ignored, and the current
		/// element (null before createRwiElement) is returned in every case.
		/// </summary>
		public override Entity setProperty(System.String name, System.String value)
		{
			if (value == null)
				return myElement;
			// An empty xmi.id is ignored; a non-empty one replaces myID and registers this message
			// with XMI11Import under it, which createRwiElement relies on for the stereotype
			// lookup.
			if (com.ms.vjsharp.lang.StringImpl.equals("xmi.id", name) && com.ms.vjsharp.lang.StringImpl.length(value) > 0)
			{
				myID = value;
				XMI11Import.addMessage(myID, this);
			}
			else if (com.ms.vjsharp.lang.StringImpl.equals("name", name))
			{
				this.name = value;
			}
			else if (com.ms.vjsharp.lang.StringImpl.equals("sender", name))
			{
				setSender(value);
			}
			else if (com.ms.vjsharp.lang.StringImpl.equals("receiver", name))
			{
				setReceiver(value);
			}
			else if (com.ms.vjsharp.lang.StringImpl.equals("action", name))
			{
				setAction(value);
			}
			return myElement;
		}

		public virtual void setSender(System.String senderID)
		{
			sender = senderID;
		}

		public virtual void setReceiver(System.String receiverID)
		{
			receiver = receiverID;
		}

		public virtual void setCommunicationConnection(System.String connectionID)
		{
			this.connectionID = connectionID;
		}

		public virtual void setAction(System.String actionID)
		{
			this.actionID = actionID;
		}

		/// <summary>
		/// Routes an id reference to the matching setter by role code, for example role 2 stores
		/// the id as the receiver.
		/// </summary>
		public override void setReference(int role, System.String idref)
		{
			Diagnostic.print("XMIMessage. Setting reference " + role + " : " + idref);
			if (role == ROLE_SENDER)
			{
				this.setSender(idref);
			}
			else if (role == ROLE_RECEIVER)
			{
				this.setReceiver(idref);
			}
			else if (role == ROLE_CONNECTION)
			{
				this.setCommunicationConnection(idref);
			}
			else if (role == ROLE_ACTION)
			{
				this.setAction(idref);
			}
			Diagnostic.print("XMIMessage. Sender = " + sender + " receiver = " + receiver + " connection = " + connectionID + " action = " + actionID + ", SN=");
		}

		/// <summary>
		/// Creates a "Message Link" child of fromElement pointing at toElement and makes it
		/// myElement; if the container refuses it, myElement becomes null, replacing any earlier
		/// element.
		/// </summary>
		private void createMessage(Entity fromElement, Entity toElement)
		{
			Entity	link = null;
			Elrevia.Together.OpenAPI3.Model.Elements.Model	model = fromElement.getModel();
			Entity	entityTemplate = model.createEntityTemplate();
			
			System.String	sourceID = new java.lang.Integer(((Entity) fromElement).getUniqueName().getID()).ToString();
			System.String	destinationID = new java.lang.Integer(((Entity) toElement).getUniqueName().getID()).ToString();
      
			entityTemplate.setPropertyValue("Source", sourceID);
			entityTemplate.setPropertyValue("Destination", destinationID);

			if (((Container) fromElement).canCreateChildEntity("Message Link", entityTemplate))
			{
				link = ((Container) fromElement).createChildEntity("Message Link", entityTemplate);
			}
			Diagnostic.print("createMessage(" + ((Entity) fromElement).getUniqueName().getName() + ", " + ((Entity) toElement).getUniqueName().getName() + ") = " + link + ", SN=" + (link != null ? link.getPropertyValue("SequenceNumber") : null));
			myElement = link;
		}

		/// <summary>
		/// Needs sender and receiver ids set beforehand; each id that does not resolve to an
		/// imported element throws XMIException with the id and the message name, before anything
		/// is created.
		/// </summary>
		public override Entity createRwiElement()
		{
			Diagnostic.print("Creating message link from " + sender + " to " + receiver);
			Entity		fromElement = XMI11Import.getElement(sender);
			if (fromElement == null)
			{
				throw new XMIException("xmi.import.error.cannot.find.message.sender", sender, name);
			}
			
			Entity		toElement = XMI11Import.getElement(receiver);
			if (toElement == null)
			{
				throw new XMIException("xmi.import.error.cannot.find.message.receiver", receiver, name);
			}

			System.String	fromElementType = ((Entity) fromElement).getUniqueName().getMetaclass();
			System.String	fromElementName = ((Entity) fromElement).getPropertyValue("$name");
			System.String	toElementType = ((Entity) toElement).getUniqueName().getMetaclass();
			System.String	toElementName = ((Entity) toElement).getPropertyValue("$name");
			
			// Create the message in RwI
			createMessage(fromElement, toElement);

			// Label, stereotype and registration steps need the created link, so they are skipped
			// when createMessage returned null.
			if (myElement != null)
			{
				// Add the label of the message if specified
				if (name != null && name.Length > 0)
				{
					if (myElement.canSetPropertyValue("@label", name))
					{
						myElement.setPropertyValue("@label", name); 
					}
				}

				// Check stereotypes
				XMIStereotype stereotype = XMI11Import.getStereotype(myID);
				if (stereotype != null)
				{
					System.String	stereotypeString = stereotype.getName();
					System.String	baseClass = stereotype.getBaseClass();
					if (com.ms.vjsharp.lang.StringImpl.equals(MESSAGE, baseClass))
					{
						// This stereotypes applies to the current element
						System.String	syncValue = null;
						
						// Check for synchronization
						if (com.ms.vjsharp.lang.StringImpl.equals(SYNCHRONIZATION_SYNCHRONOUS, stereotypeString))
						{
							syncValue = SYNCHRONOUS;
						}
						if (com.ms.vjsharp.lang.StringImpl.equals(SYNCHRONIZATION_ASYNCHRONOUS, stereotypeString))
						{
							syncValue = ASYNCHRONOUS;
						}
						if (com.ms.vjsharp.lang.StringImpl.equals(SYNCHRONIZATION_TIMEOUT, stereotypeString))
						{
							syncValue = NOWAIT;
						}
						if (com.ms.vjsharp.lang.StringImpl.equals(SYNCHRONIZATION_BALKING, stereotypeString))
						{
							syncValue = WAIT;
						}
						// Set the value according to the stereotype
						if (syncValue != null)
						{
							myElement.setPropertyValue("Synchronization", syncValue);
							// Remove the stereotype
							XMI11Import.removeStereotype(myID);
						}
					}
				}
			}
				
			// Set the operation
			Diagnostic.print("Setting operation");
			// The operation step runs even when createMessage failed; the dependency link is then
			// skipped because there is no message to hold it.
			XMIAction action = XMI11Import.getAction(actionID);
			if (action != null)
			{
				Entity	entity = action.getOperation();
				if (entity == null)
				{
					entity = getOperation(action.getName());
				}
				if (entity != null && myElement != null)
				{
					setMessageOperation(entity);
				}
				else
				{
					Diagnostic.print("xmiAction.getOperation() == null ");				
				}
			}
			else
			{
				Diagnostic.print("Action null");
			}

			// Registering the link under myID lets later imported elements resolve references to
			// this message.
			if (myElement != null)
			{
				XMI11Import.addElement(myID, myElement);
	
				Diagnostic.print(((Entity) myElement).getUniqueName().getMetaclass() + " '" + ((PropertyMap) myElement).getPropertyValue("$name") + "' created successfully");
			}
			else
			{
				Diagnostic.print("Failed to create RwiElement");
			}

			Entity test = myElement;
			return test;
		}

		//--------------------------------------------------
		// method getOperation(name)
		// parses a signature of the form "package.Class#operation"
		// if no operation could be found null is returned
		//--------------------------------------------------
		private Entity getOperation(System.String signature)
		{
			Diagnostic.print("Try to find operation " + signature);
			if (signature == null || signature.Length == 0 || com.ms.vjsharp.lang.StringImpl.indexOf(signature, '.') == -1)
			{
				return null;
			}
			
			int indexOf = com.ms.vjsharp.lang.StringImpl.indexOf(signature, '#');
			if (indexOf == -1)
			{
				return null;
			}

			System.String className;
      System.String methodName;
			// Text before '#' holds the class and operation names and text after it is kept as
			// sig; for "pkg.Cls.op#(int)", name is "pkg.Cls.op" and sig is "(int)".
			System.String name = com.ms.vjsharp.lang.StringImpl.substring(signature, 0, indexOf);
			System.String sig = com.ms.vjsharp.lang.StringImpl.substring(signature, indexOf + 1);
			int i = com.ms.vjsharp.lang.StringImpl.lastIndexOf(name, '.');
			if (i == -1 || i + 1 == com.ms.vjsharp.lang.StringImpl.length(name))
			{
				return null;
			}

			// Splits at the last dot, so in that example className is "pkg.Cls" and methodName is
			// "op".
			className = com.ms.vjsharp.lang.StringImpl.substring(name, 0, i);
			methodName = com.ms.vjsharp.lang.StringImpl.substring(name, i + 1);
			Diagnostic.print("Name: " + name + " Class name: " + className + " Operation: " + methodName + " Signature: " + sig);
			Entity	rwiClass = null;
			if (rwiClass == null)
			{
				Diagnostic.print("Can't find class " + className);
				return null;
			}
			Entity	rwiOperation = null;
			Diagnostic.print("Operation: " + rwiOperation);
            return rwiOperation;
		}

		public virtual void setTargetDiagram(Entity rwiDiagram)
		{
			this.rwiDiagram = rwiDiagram;
		}
	}
}
