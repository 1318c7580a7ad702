/*
 * Writes a package, or the project root, as XMI 1.1 together with its children, and creates
 * packages from XMI on import. On export, writeXMI11Element records the element as exported and
 * wraps any non-project element in a UML:Package with a Namespace.ownedElement section. It hands
 * each child and diagram to ElementWriter. For Rose-specific export, components and subsystems are
 * held back from the first pass and written by a second XMIPackage flagged through
 * setForRoseExport. On import, createRwiElement creates the entity under a project or package, and
 * setProperty keeps the XMI11Import registry in step with id and name changes.
 */
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.XMIExchange.util;

namespace Elrevia.Together.XMIExchange.elements
{
    /**
    * XMI representation of package element.
    */
    public class XMIPackage : XMIElementImpl {
        public const string PACKAGE = "Package";

        /// <summary>
        /// Lets a package already recorded as exported be written again; it is set only through
        /// setForRoseExport, for the deferred second pass.
        /// </summary>
        private bool forRoseExport;
        /// <summary>
        /// When true, only components and subsystems among the children are written, and diagrams
        /// are skipped.
        /// </summary>
        private bool componentsOnly;

        public XMIPackage() {
            forRoseExport = false;
            componentsOnly = false;
        }

        public XMIPackage(XMLWriter writer, Entity element) : base(writer, element) {
            forRoseExport = false;

            myName = PACKAGE;
            myID = XMI11Export.getElementID(myElement);

            componentsOnly = false;

            writeTaggedValues();
        }

        public XMIPackage(XMLWriter writer, Entity element, XMIDiagram diagram) : base(writer, element, diagram) {
            forRoseExport = false;

            myName = PACKAGE;
            myID = XMI11Export.getElementID(myElement);

            componentsOnly = false;

            writeTaggedValues();
        }

        /// <summary>
        /// The extra flag sets componentsOnly; it is passed as true for the second pass, which
        /// writes components and subsystems.
        /// </summary>
        public XMIPackage(XMLWriter writer, Entity element, XMIDiagram diagram, bool @bool) : base(writer, element, diagram) {
            forRoseExport = false;

            myName = PACKAGE;
            myID = XMI11Export.getElementID(myElement);

            componentsOnly = @bool;

            writeTaggedValues();
        }

        public override void writeXMI11Element() {
            base.writeXMI11Element();

            Diagnostic.print("Writing package " + ((PropertyMap)myElement).getPropertyValue("$name"));

            // The first pass records the element at the next step, so without forRoseExport the
            // second pass for the same entity would return here.
            if (!forRoseExport && XMI11Export.isExported(myElement)) {
                return;
            }

            XMI11Export.addExportedElement(myElement, myID);

            // create collaboration & interaction
            XMI11Export.createCollaboration();
            XMI11Export.createInteraction(myWriter);
            XMI11Export.createStateMachine(myID);

            string name = ((PropertyMap)myElement).getPropertyValue(XMIPropertySet.NAME);

            string metaclass = ((Element)myElement).getUniqueName().getMetaclass();

            // The project root gets no Package tag of its own; its children are written straight
            // into the enclosing output.
            bool projectElement = "Project".Equals(metaclass);

            bool toBeExported = false;

            if (!projectElement) {
                myWriter.writeStartTag(UML, myName);
                myWriter.writeAttribute("xmi.id", myID);
                myWriter.writeAttribute("name", name, true);
                myWriter.writeAttribute("visibility", visibilityValue());
                myWriter.writeAttribute("isSpecification", isSpecificationValue());
                myWriter.writeAttribute("isAbstract", isAbstractValue(), true);
                writeStereotype();
                myWriter.writeCloseBrasket();

                // Unisys export also states the owning namespace, as a reference to the parent's
                // element ID.
                if (XMI11Export.isUnisysExport()) {
                    //NamespaceDefined
                    myWriter.writeStartTag(UML, "ModelElement.namespace", true); //$NON-NLS-1$
                    myWriter.writeStartTag("Foundation.Core.Namespace"); //$NON-NLS-1$
                    myWriter.writeAttribute("xmi.idref", XMI11Export.getElementID(((Element)myElement).getParent()));
                    myWriter.writeCloseBrasket(true);
                    myWriter.writeEndTag(UML, "ModelElement.namespace"); //$NON-NLS-1$
                }

                myWriter.writeStartTag(UML, "Namespace.ownedElement", true);
            }

            // write all subelements
            if (("Package".Equals(metaclass)  || projectElement))
            {
                Entity parentElement = myElement;

                if (parentElement != null) {
                    XMIExportProperties exportData = (XMIExportProperties)InterchangeUtils.getExportData();
                    EntityEnumeration children = ((Container)parentElement).childEntities();
                    while (children.hasMoreElements())
                    {
                        Entity entity = (Entity)children.next();

                        if (entity == null) continue;

                        string tempMetaclass = ((Element)entity).getUniqueName().getMetaclass();
                        // Child packages excluded by the export data are skipped, along with
                        // everything inside them.
                        if ("Package".Equals(tempMetaclass))
                        {
                            // write packages and diagrams only if allowed
                            if (!exportData.isExportedPackage(entity))
                                continue;
                        }

                        // Rose-specific export splits the children between two passes. The
                        // componentsOnly pass writes only components and subsystems. The normal
                        // pass writes all the others and, on meeting a component or subsystem,
                        // sets toBeExported so that a second pass follows. Other exports write
                        // every child once.
                        if (XMI11Export.isRoseSpecificExport())
                        {
                            if (componentsOnly)
                            {
                                // write comp. and sub. as n.comp and sub.
                                if (tempMetaclass.Equals(Class.COMPONENT) ||
                                    tempMetaclass.Equals(Class.SUBSYSTEM))
                                    {
                                        ElementWriter.writeElement( myWriter, entity, myDiagram);
                                    }
                            }
                            else
                            {
                                if (tempMetaclass.Equals(Class.COMPONENT) ||
                                    tempMetaclass.Equals(Class.SUBSYSTEM))
                                    {
                                        toBeExported = true;
                                    }
                                else
                                {
                                    ElementWriter.writeElement( myWriter, entity, myDiagram);
                                }
                            }
                        }
                        else
                        {
                            ElementWriter.writeElement( myWriter, entity, myDiagram);
                        }
                    } //while

                    ReferenceCollectionEnumeration diagrams = ((Container)parentElement).childReferenceCollections();
                    // Diagrams, taken from the reference collections, are left out of the
                    // components-only pass, so they are written only by the first pass.
                    while (!componentsOnly && diagrams.hasMoreElements())
                        ElementWriter.writeElement(myWriter, diagrams.next(), myDiagram);
                } // if
            } // if

            XMI11Export.writeCurrentCollaboration();
            XMI11Export.writeCurrentStateMachine();

            if (!projectElement) {
                //close namespace
                myWriter.writeEndTag(UML, "Namespace.ownedElement");
                myWriter.write(new Entity2DOM(this).ToString());
                myWriter.writeEndTag(UML, myName);
            }

            if (toBeExported) {
                // This second pass runs after the package is closed, so it appears as a sibling
                // element with the same ID, and writes the components and subsystems only.
                XMIPackage xmiPackage = new XMIPackage( myWriter, myElement, myDiagram, true);
                xmiPackage.setForRoseExport();
                xmiPackage.writeXMI11Element();
            }
        }

        /**
        * @roseuid 3AF03B2700B8
        */
        public virtual void setForRoseExport() {
            forRoseExport = true;
            // The second pass is emitted under the tag name "Subsystem" instead of "Package".
            myName = "Subsystem";
        }

        /**
        * @roseuid 3AF02BE50085
        */
        public override Entity createRwiElement(Entity parent) {
            // A package may be created only directly under the project or under another package.
            // Any other parent, or a refusal from canCreateChildEntity, throws. A null result is
            // only logged and returned as null.
            if ("Project".Equals(((Element)parent).getUniqueName().getMetaclass())) {
                if (((Container)parent).canCreateChildEntity(PACKAGE, null)) {
                    myElement = ((Container)parent).createChildEntity(PACKAGE, null);
                } else {
                    throw new XMIException("Can_not_create_package_4");
                }
            }
            else if (PACKAGE.Equals(((Element)parent).getUniqueName().getMetaclass())) {
                if (((Container)parent).canCreateChildEntity(PACKAGE, null))
                {
                    myElement = ((Container)parent).createChildEntity(PACKAGE, null);
                } else {
                    throw new XMIException("Can_not_create_sub_package_on__5",((PropertyMap)parent).getPropertyValue(XMIPropertySet.NAME));
                }
            }else{
                throw new XMIException("xmi.import.error.cannot.create", PACKAGE);
            }

            if (myElement != null) {
                Diagnostic.print(((Element)myElement).getUniqueName().getMetaclass() + " '" + ((PropertyMap)myElement).getPropertyValue("$name") + "' created successfully");
            } else {
                Diagnostic.print("Failed to create Package");
            }
            return myElement;
        }

        /**
         * Sets a property for the XMI element. If the first parameter is null or an
         * empty string or the second parameter is null, then an
         * exception is thrown as properties cannot exist unless a name and value pair
         * are given.
         * @param name the name of the property.
         * @param value the value of the property.
         * @return returns the element.
         * @exception throws an exception if either of the input parameters are missing.
         */
        public override Entity setProperty(string name, string value) {
            if (name == null || name.Length == 0 || value == null) {
                throw new XMIException("xmi.import.error.cannot.set.property", name);
            }

            // A non-empty id is kept as myID and registered with XMI11Import against this element;
            // an empty id is ignored.
            if ("xmi.id".Equals(name) && value.Length > 0) {
                myID = value;
                XMI11Import.addElement(value, myElement);
            }

            // setRwiName may return a different entity, so replaceElement is given both the old
            // and the returned entity, and the registry follows the one now held in myElement.
            if ("name".Equals(name)) {
                Entity oldElement = myElement;
                myElement = setRwiName(myElement, value);
                XMI11Import.replaceElement(oldElement, myElement);
            }

            // Properties other than xmi.id and name are accepted but not applied here, since the
            // base class setProperty is not called.
            return myElement;
        }
    }
}
