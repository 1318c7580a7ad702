/*
 * Turns nested XMI tags and their attributes into import state. createHandler picks the handler
 * for each child tag, but keeps the tag with this handler when the current XMI element reads its
 * own content. enterRole prepares that element for the role tag just entered, so the idrefs that
 * follow land in the right slot. setAttribute then routes each attribute as a reference, a stored
 * value, a multiplicity bound or a property. pendingLower and referenceRole carry state between
 * these calls within one handler.
 */
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.XMIExchange.elements;
using Elrevia.Together.XMIExchange.util;

namespace Elrevia.Together.XMIExchange.handlers
{
	public partial class XMIHandler
	{
		/// <summary>
		/// Holds the lower multiplicity bound until the matching upper bound arrives; it starts as
		/// null.
		/// </summary>
		private string pendingLower;
		/// <summary>
		/// Nonzero while inside a dependency's or message's role tag, a diagram's owner tag or a
		/// diagram element's subject tag. The value -1 marks the owner and subject tags; other
		/// values are the dependency's or message's role numbers.
		/// </summary>
		private int referenceRole;

		/// <summary>
		/// Picks the handler for a nested XMI tag; property tags (with a dot) and tags without a
		/// handler of their own stay with this handler, which records them as the current element;
		/// so do the reference tags inside a dependency's or a message's role, a diagram's owner and a
		/// diagram element's subject, whatever their type; an extension block inside any of them is
		/// skipped as every other element's is.
		/// The top state of a state machine stands for the machine and makes no state.
		/// </summary>
		public virtual XMLParserHandler createHandler(string localName)
		{
			// Child handlers take the model element built so far as their parent, and it may still
			// be null.
			Entity parent = myRwiElement;
			XMIHandler handler = null;
			// Inside these elements every nested tag, whatever its name, stays with this handler,
			// so their type, role and value tags reach enterRole and setAttribute here. Only an
			// extension block gets a handler of its own.
			if ((myXMIElement is XMIGeneralization || myXMIElement is XMIAttribute || myXMIElement is XMIAssociationEnd || myXMIElement is XMIParameter || referenceRole != 0) && !"XMI.extension".Equals(localName))
			{
				return this;
			}
			try
			{
			switch (localName)
			{
				case "XMI.exporter": handler = new XMIExporterHandler(); break;
				case "XMI.exporterVersion": handler = new XMIExporterVersionHandler(); break;
				case "XMI.content": handler = new XMIContentHandler(parent); break;
				case "XMI.extension":
				case "XMI.extensions": handler = new XMIExtensionHandler(); break;
				case "Model": handler = new XMIModelHandler(parent); break;
				case "Namespace.ownedElement": handler = new XMINamespaceOwnedElementHandler(parent); break;
				case "Package": handler = new XMIPackageHandler(parent); break;
				case "Subsystem": handler = new XMISubsystemHandler(parent); break;
				case "Class":
				case "Interface":
				case "Actor":
				case "UseCase": handler = new XMIClassHandler(parent, localName); break;
				case "DataType": handler = new XMIDataTypeHandler(parent); break;
				case "Classifier.feature": handler = new XMIClassifierFeatureHandler(parent); break;
				case "Operation": handler = new XMIOperationHandler(parent); break;
				case "Parameter":
					// Inside an operation, the parameter handler is given the XMI operation;
					// anywhere else it gets the model parent.
					handler = myXMIElement is XMIOperation ? new XMIParameterHandler((XMIOperation)myXMIElement) : new XMIParameterHandler(parent);
					break;
				case "Attribute":
					// An Attribute tag inside an association end gets no handler and stays with
					// this one.
					if (!(myXMIElement is XMIAssociationEnd))
					{
						handler = new XMIHandler(parent);
						// The two passes read the same document. Pass 1 records each new
						// XMIAttribute in order, and later passes take them back in that order, so
						// both passes must meet the Attribute tags in the same sequence or an
						// attribute would get another's data. The model attribute is created only
						// when a parent exists.
						if (XMI11Import.getPass() == 1)
						{
							handler.myXMIElement = new XMIAttribute();
							XMI11Import.addXMIElementInOrder(handler.myXMIElement);
						}
						else
						{
							handler.myXMIElement = (XMIElement)XMI11Import.getXMIElementInOrder();
							if (parent != null)
							{
								handler.myRwiElement = handler.myXMIElement.createRwiElement(parent);
							}
						}
					}
					break;
				case "Generalization":
					// A Generalization nested in a class gets no handler and stays with the
					// class's handler.
					if (!(myXMIElement is XMIClass))
					{
						handler = new XMIGeneralizationHandler(parent);
					}
					break;
				case "Association":
					handler = new XMIHandler(parent);
					handler.myXMIElement = new XMIAssociation();
					break;
				case "AssociationEnd":
					// An AssociationEnd outside an association has nothing to join, so it stays
					// with this handler.
					if (myXMIElement is XMIAssociation)
					{
						handler = new XMIHandler(parent);
						handler.myXMIElement = new XMIAssociationEnd((XMIAssociation)myXMIElement);
					}
					break;
				case "Dependency":
				case "Abstraction":
				case "Usage": handler = new XMIDependencyHandler(parent); break;
				case "Stereotype": handler = new XMIStereotypeHandler(parent); break;
				case "TaggedValue": handler = new XMITaggedValueHandler(parent); break;
				case "Comment": handler = new XMICommentHandler(parent); break;
				case "Component": handler = new XMIComponentHandler(parent); break;
				case "Node": handler = new XMINodeHandler(parent); break;
				case "Collaboration": handler = new XMICollaborationHandler(parent); break;
				case "ClassifierRole":
				case "Object": handler = new XMIClassifierRoleHandler(parent); break;
				case "Interaction": handler = new XMIInteractionHandler(parent); break;
				case "Message": handler = new XMIMessageHandler(parent); break;
				case "StateMachine":
				case "ActivityGraph": handler = new XMIStateMachineHandler(parent); break;
				case "StateMachine.top": handler = new XMIStateMachineTopHandler(parent, myXMIElement); break;
				case "StateMachine.transitions": handler = new XMIStateMachineTransitionsHandler(parent, myXMIElement); break;
				// The composite state is told whether it sits directly under StateMachine.top,
				// which the summary says makes no state.
				case "CompositeState": handler = new XMICompositeStateHandler(parent, this is XMIStateMachineTopHandler); break;
				case "CompositeState.subvertex": handler = new XMICompositeStateSubvertexHandler(parent); break;
				case "SimpleState":
				case "Pseudostate":
				case "FinalState":
				case "ActionState":
				case "ObjectFlowState": handler = new XMIStateHandler(parent, localName); break;
				case "Transition": handler = new XMITransitionHandler(parent, localName); break;
				case "Guard": handler = new XMIGuardHandler(parent); break;
				case "SignalEvent":
				case "CallEvent":
				case "TimeEvent":
				case "ChangeEvent": handler = new XMIEventHandler(parent, localName); break;
				case "Partition": handler = new XMIPartitionHandler(parent); break;
				case "Flow": handler = new XMIFlowHandler(parent); break;
				case "ExtensionPoint": handler = new XMIExtensionPointHandler(parent); break;
				case "Diagram": handler = new XMIDiagramHandler(parent); break;
				case "DiagramElement": handler = new XMIDiagramElementHandler(parent); break;
				case "Multiplicity":
					// Multiplicity needs an XMI element to set bounds on; without one, the tag
					// stays with this handler.
					if (myXMIElement != null)
					{
						handler = new XMIMultiplicityHandler(myXMIElement);
					}
					break;
			}
			}
			catch (XMIException exception)
			{
				// The element could not be made: its content is still read, into no element.
				Diagnostic.printError(exception);
				error(exception);
				handler = new XMIHandler(parent);
			}
			// Unknown tags, and the cases above that chose no handler, leave handler null, so the
			// tag and its attributes go to this handler and its current element.
			if (handler == null)
			{
				return this;
			}
			// The child handler reports errors to the same error handler as this one.
			handler.setErrorHandler(myErrorHandler);
			return handler;
		}

		/// <summary>
		/// Roles of the nested reference tags: the idrefs inside them name the generalization's
		/// ends, the association end's participant, the dependency's and the message's ends, the
		/// diagram's owner and the diagram element's subject, the tagged value's element.
		/// </summary>
		private void enterRole(string localName)
		{
			if (myXMIElement is XMIGeneralization)
			{
				XMIGeneralization generalization = (XMIGeneralization)myXMIElement;
				// Entering the parent or child tag selects that end, and allowing the role lets
				// the following idref be taken as that end.
				if (XMIGeneralization.GENERALIZATION_PARENT.Equals(localName) || XMIGeneralization.GENERALIZATION_CHILD.Equals(localName))
				{
					generalization.setCurrentRole(XMIGeneralization.GENERALIZATION_PARENT.Equals(localName) ? XMIGeneralization.ROLE_PARENT : XMIGeneralization.ROLE_CHILD);
					generalization.setAllowRole(true);
				}
			}
			else if (myXMIElement is XMIAttribute)
			{
				if ("StructuralFeature.type".Equals(localName))
				{
					((XMIAttribute)myXMIElement).setAllowType(true);
				}
				else if ("Attribute.initialValue".Equals(localName))
				{
					((XMIAttribute)myXMIElement).setAllowValue(true);
				}
			}
			else if (myXMIElement is XMIParameter)
			{
				if ("Parameter.type".Equals(localName))
				{
					((XMIParameter)myXMIElement).setAllowType(true);
				}
			}
			else if (myXMIElement is XMIDependency && (XMIDependency.DEPENDENCY_CLIENT.Equals(localName) || XMIDependency.DEPENDENCY_SUPPLIER.Equals(localName)))
			{
				// Dependency client and supplier tags set the role that setAttribute passes to
				// setReference along with the idref.
				referenceRole = XMIDependency.DEPENDENCY_CLIENT.Equals(localName) ? XMIDependency.ROLE_CLIENT : XMIDependency.ROLE_SUPPLIER;
			}
			else if (myXMIElement is XMIMessage && (XMIMessage.MESSAGE_SENDER.Equals(localName) || XMIMessage.MESSAGE_RECEIVER.Equals(localName)))
			{
				referenceRole = XMIMessage.MESSAGE_SENDER.Equals(localName) ? XMIMessage.ROLE_SENDER : XMIMessage.ROLE_RECEIVER;
			}
			else if (myXMIElement is XMIDiagram && XMIDiagram.DIAGRAM_OWNER.Equals(localName) || myXMIElement is XMIDiagramElement && XMIDiagramElement.PRESENTATIONELEMENT_SUBJECT.Equals(localName))
			{
				referenceRole = -1;
			}
			else if (myXMIElement is XMITaggedValue && XMITaggedValue.TAGGEDVALUE_MODELELEMENT.Equals(localName))
			{
				((XMITaggedValue)myXMIElement).allowReference(true);
			}
			else if (myXMIElement is XMIAssociationEnd)
			{
				// Participant and type tags let the end take the next idref as its participant.
				// Qualifier and multiplicity tags switch that off, so idrefs inside them are not
				// taken as the participant.
				if (XMIAssociationEnd.ASSOCIATIONEND_PARTICIPANT.Equals(localName) || XMIAssociationEnd.ASSOCIATIONEND_TYPE.Equals(localName))
				{
					((XMIAssociationEnd)myXMIElement).setAllowReference(true);
				}
				else if (XMIAssociationEnd.ASSOCIATIONEND_QUALIFIER.Equals(localName) || XMIAssociationEnd.ASSOCIATIONEND_MULTIPLICITY.Equals(localName))
				{
					((XMIAssociationEnd)myXMIElement).setAllowReference(false);
				}
			}
		}

		/// <summary>
		/// An attribute of the current tag: an idref is the element's reference in each pass; kept
		/// unless this pass skips it, then set on the XMI element; an idref inside a role tag goes
		/// to the role.
		/// </summary>
		public virtual void setAttribute(string url, string localName, string value)
		{
			try
			{
				// This idref branch runs before storeElement and whatever storeElement returns.
				if (XMINames.XMI_IDREF.Equals(localName) && myXMIElement is XMIAbstractElement)
				{
					// Only a positive role is passed along with the idref; 0 and -1 use the
					// one-argument form.
					if (referenceRole > 0)
						((XMIAbstractElement)myXMIElement).setReference(referenceRole, value);
					else
						((XMIAbstractElement)myXMIElement).setReference(value);
				}
				// A true result from storeElement ends the attribute here, so none of the steps
				// below see it.
				if (storeElement(localName, value))
				{
					return;
				}
				// Tags read with no XMI element, as after a failed creation, keep nothing beyond
				// what storeElement took.
				if (myXMIElement == null)
				{
					return;
				}
				if (myXMIElement is XMIAssociationEnd)
				{
					if ("xmi.idref".Equals(localName))
					{
						((XMIAssociationEnd)myXMIElement).setReference(value);
						return;
					}
					// Example: lower="0" is held here, and then upper="1" sets the end's
					// multiplicity from both values. If upper comes first, it pairs with whatever
					// lower value was held before, which is null at first.
					if (XMIMultiplicity.LOWER.Equals(localName))
					{
						pendingLower = value;
						return;
					}
					if (XMIMultiplicity.UPPER.Equals(localName))
					{
						XMIMultiplicity.setMultiplicity(myXMIElement, pendingLower, value);
						return;
					}
				}
				// The first non-null element returned becomes this handler's model element, and
				// later ones do not replace it.
				Entity element = myXMIElement.setProperty(localName, value);
				if (element != null && myRwiElement == null)
				{
					myRwiElement = element;
				}
			}
			catch (XMIException exception)
			{
				// A failing attribute is reported and skipped, and parsing goes on with the next
				// attribute.
				Diagnostic.printError(exception);
				error(exception);
			}
		}

		public virtual void setAttribute(string name, string value)
		{
			// The URL passed as null does not matter, because the three-argument form never reads
			// it.
			setAttribute(null, name, value);
		}
	}
}
