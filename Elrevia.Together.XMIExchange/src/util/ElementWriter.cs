/*
 * Turns one model entity into the matching XMI element. The entity's metaclass selects which
 * element class is constructed; a diagram is instead recognised by being a reference collection.
 * The element is then written unless the caller or the chosen branch turns writing off. Objects,
 * activities and states are registered with XMI11Export instead, and interfaces, properties and
 * events also add a stereotype or tagged value there. Every call also drives one shared progress
 * indicator, which is started on the first call, kept until stopProgress clears it, and lets the
 * user cancel the export.
 */
using System;
using java.lang;
using java.util;
using java.io;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.XMIExchange.elements;
using Elrevia.Together.OpenAPI3.IDECore.Progress;
using Elrevia.Together.OpenAPI3.IDECore;
using System.Windows.Forms;
namespace Elrevia.Together.XMIExchange.util
{

	/// <summary>
	/// Creates the XMI element that matches an entity's metaclass and writes it,
	/// reporting the export progress on the way.
	/// </summary>
	public abstract class ElementWriter
        {
                /// <summary>
                /// Shared by all calls; null means no indicator is running, so the next
                /// writeElement call starts one.
                /// </summary>
                public static IIdeProgress progress = null;
                /// <summary>
                /// Number of steps of the indicator; the count wraps back to 1 once it reaches this
                /// value, so a long export cycles the bar rather than finishing it.
                /// </summary>
                public const int PROGRESS_TOTAL = 100;


         /// <summary>
         /// Same as the four-argument form with writing turned on.
         /// </summary>
         public static XMIElement writeElement(XMLWriter writer, Entity element,XMIDiagram diagram)
                 {
            		return writeElement(writer, element, diagram, true);
                 }

         /// <summary>
         /// Returns the created element, or null in three cases: a null or deleted entity, a
         /// metaclass with no branch below, or an element a branch declines to create. With
         /// needWrite false the element is created and registered but not written.
         /// </summary>
         public static XMIElement writeElement(XMLWriter writer, Entity element,XMIDiagram diagram, bool needWrite)
                 {
            		if (element == null)
            		    return null;
            		if (element.isDeleted())
            		    return null;
            		string elementType = element.getUniqueName().getMetaclass();
                        Diagnostic.print("Processing Entity "+elementType+
                                        "; name : "+((PropertyMap)element).getPropertyValue("$name") +
                                        "; class : "+com.ms.vjsharp.lang.ObjectImpl.getClass(element).getName());
            		
                        // The very first entity only starts the indicator; it neither advances the
                        // count nor checks for cancellation.
                        if(progress == null)
                            startProgress();
                        else
                        {
                            // Throwing here aborts the whole export out of writeElement; the
                            // indicator is left running until stopProgress is called.
                            if(progress.CancelRequested)
                                throw new CancelException("Export canceled.");

                            // Example: a count of 99 becomes 100, and a count of 100 becomes 1;
                            // the entity's name is passed as the step text.
                            progress.SetProgress(progress.Count >= PROGRESS_TOTAL ? 1 :
                                progress.Count+1, ((PropertyMap)element).getPropertyValue("$name"));

                            // Pumping the Windows message loop every 20 entities keeps the UI
                            // responsive and lets a cancel request be seen during a long
                            // synchronous export.
                            if((progress.Count % 20) == 0)
                                Application.DoEvents();

                        }


                        Diagnostic.print("\tMetaclass : "+elementType);
            		XMIElement elem = null;
            		if (elementType == "Package") {
            		    elem = new XMIPackage(writer, element, diagram);
            		} else
            		    if (element is ReferenceCollection) {
                            elem = DiagramFactory.createDiagram(writer, element);
            		} else
            		    if (elementType == "Class" 
            		  || elementType == "Actor" 
            		  || elementType == "Use Case"
            		  || elementType == "Module"
            		  || elementType == "Enum"
            		  || elementType == "Struct"
            		  || elementType == "Delegate") {
            		    elem = new XMIClass(writer, element, diagram);
            		} else if (elementType == "Interface") {
            		    // The choice depends on the diagram currently being exported, not on the
            		    // diagram argument. In component and deployment diagrams an interface
            		    // becomes a component marked with an "interface" stereotype; elsewhere it
            		    // becomes a class.
            		    if((XMI11Export.getCurrentDiagram().getUniqueName().getMetaclass() == "Component Diagram")
            		    || (XMI11Export.getCurrentDiagram().getUniqueName().getMetaclass() == "Deployment Diagram"))
            		        {
            		            elem = new XMIComponent(writer, element, diagram);
                                        XMI11Export.addStereotype(new XMIStereotype(writer, "interface", "Component",
                                                                                ((XMIAbstractElement)elem).getId()));
            		    }
            		    else
                        		{
                                            elem = new XMIClass(writer, element, diagram);
            		}
            		} else
            		    if (elementType == "Object") {
            		    elem = new XMIClassifierRole(writer, element, diagram);
                        XMI11Export.addClassifierRole((XMIClassifierRole)elem);
            		    // Classifier roles are kept by XMI11Export instead of being written here,
            		    // so writing is turned off even if the caller asked for it.
            		    needWrite = false;
            		} else
            		    if (elementType == "Component") {
            		    		     elem = new XMIComponent(writer, element, diagram);
            		} else if (elementType == "Subsystem") {
            		    elem = new XMISubsystem(writer, element, diagram);
            		} else
            		    if (elementType == "Node") {
            		    elem = new XMINode(writer, element, diagram);
            		} else
            		    if (elementType == "Swimlane") {
            		    elem = new XMIPartition(writer, element, diagram);
            		} else if (elementType == "Note") {
            		    elem = new XMIComment(writer, element, diagram);
            		} else if (elementType == "Activity") {
            		    elem = new XMIActionState(writer, element, diagram);
                                // Action states, like the states further down, go into
                                // XMI11Export's state list and are not written by this method.
                                XMI11Export.addState((XMIState)elem);
            		    needWrite = false;
            		} else if (elementType == "Signal Receipt" || elementType == "Signal Sending") {
            		    // Signal receipts and sendings are exported only in the TCC-specific mode;
            		    // otherwise the entity is reported as incompatible and null is returned.
            		    if(!XMI11Export.isTCCSpecificExport())
            		            XMI11Export.addIncompatibleElement(element, null);
            		        else
                		        {
                		        elem = new XMIActionState(writer, element, diagram);
                                        XMI11Export.addState((XMIState)elem);
                		    needWrite = false;
                		}
            		} else
            		    if (  elementType == "State"
            		      || elementType == "Start State"
            		      || elementType == "End State"
            		      || elementType == "Decision"
            		      || elementType == "Synchronization Bar") {
            		    elem = new XMIState(writer, element, diagram);
                                XMI11Export.addState((XMIState)elem);
            		    needWrite = false;
            		} else
            		    if (   elementType == "Operation"
            		        || elementType == "Constructor") {
            		    // Operations, attributes, generalizations and extension points are
            		    // constructed without the diagram argument.
            		    elem = new XMIOperation(writer, element);
            		} else
            		    if (elementType == "Attribute") {
            		    elem = new XMIAttribute(writer, element);
            		} else if (elementType == "Property" || elementType == "Event") {
            		  elem = new XMIAttribute(writer, element);

                            // A property or an event is written as an ordinary attribute, and the tagged value
                            // marks it so that it can be told apart from other attributes.
                            XMITaggedValue propValue = new XMITaggedValue(writer, ((XMIAbstractElement)elem).getId(),
                                                                            elementType == "Event" ? XMIAttribute.EVENT : "AttributeIsProperty", "");
                            XMI11Export.addTaggedValue(propValue);

            		}else if (elementType == "Generalization Link"
            		||        elementType == "Implementation Link") {
            		    elem = new XMIGeneralization(writer, element);
            		} else
            		    if (elementType == "Transition") {
            		    elem = new XMITransition(writer, element, diagram);
            		} else
            		    if (elementType == "Dependency Link") {
                        // A dependency is dropped, leaving null, only when the export is
                        // Rose-specific and the current diagram is a deployment diagram.
                        if(!XMI11Export.isRoseSpecificExport()
                        || XMI11Export.getCurrentDiagram().getUniqueName().getMetaclass() !=
                                        "Deployment Diagram")
                            elem = new XMIDependency(writer, element, diagram);
                    }else
            		    if (   elementType == "Association Link"
            		        || elementType == "Aggregates Link"
            		        || elementType == "Includes Link"
            		        || elementType == "Communicates Link"
            		        || elementType == "Extends Link") {
            		    elem = new XMIAssociation(writer, element, diagram);
            		} else
            		    if (elementType == "Object Flow") {
            		    elem = new XMIFlow(writer, element, diagram);
            		} else if (elementType == "Extension Point") {
            		    elem = new XMIExtensionPoint(writer, element);
            		} else
                        if (elementType == "System Boundary") {
                            elem = new XMISystemBoundary(writer, element, diagram);
                        }

            		// Null here means no element was created, so nothing is written and null is
            		// returned.
            		if (elem != null)  {	
            		    if (needWrite) {
            	        elem.writeXMI11Element();
            	    }
            	}

            		return elem;
            	    }

         private static void startProgress()
        {
            // Stops any indicator still held before the reference is replaced, so this method
            // never leaves two indicators open at once.
            stopProgress();
            progress = IdeCoreAccess.IdeProgressIndicator.Start(true, PROGRESS_TOTAL, "{2} ...");
        }

         public static void stopProgress()
        {
            if(progress != null)
                progress.Stop();
            // Cleared even when already null, so the next writeElement call starts a fresh
            // indicator.
            progress = null;
        }

   } // end of class ElementWriter
} // end of package
