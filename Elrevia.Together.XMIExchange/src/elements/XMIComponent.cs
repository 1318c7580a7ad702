/*
 * Converts a model component to and from a UML Component element in XMI 1.1. On export, the
 * constructor fixes the element's ID. writeXMI11Element then writes the element's attributes and
 * stereotype, and its children through writeXMI11Content, which writes nested elements inline and
 * queues links on XMI11Export; that static state also records which elements were already written.
 * On import, setProperty records the id and name, and createRwiElement creates the entity under a
 * parent. createRwiElement and getMetaclass both look up the stereotype by myID, so an Interface
 * stereotype is found only once myID is set.
 */
using System;
using System.Collections;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.XMIExchange.util;

namespace Elrevia.Together.XMIExchange.elements
{
    public class XMIComponent: XMIElementImpl
    {
        public const string COMPONENT = "Component";
        public const string STYLE_CATEGORY = "Category";
        public const string STYLE_MODULE = "Module";

        /// <summary>
        /// Used on import: only the tag name is set here, and myID and myElement are filled later
        /// by setProperty and createRwiElement.
        /// </summary>
        public XMIComponent()
        {
            this.myName = "Component";
        }

        public XMIComponent(XMLWriter writer, Entity element, XMIDiagram diagram): base(writer, element, diagram)
        {
            this.myName = "Component";
            // This ID is both the xmi.id attribute written later and the key stored by
            // addExportedElement.
            this.myID = XMI11Export.getElementID(this.myElement);
            // Tagged values are handled at construction, so before any call to writeXMI11Element.
            this.writeTaggedValues();
        }

        public override void writeXMI11Element()
        {
            // The base write runs before the Rose and already-exported checks, so it happens even
            // when this method returns early.
            base.writeXMI11Element();
            // Components are written only when the export is Rose-compatible, and each component
            // is written only once.
            if (!(this.isRoseCompatible()))
            {
                return ;
            }
            if (XMI11Export.isExported(this.myElement))
            {
                return ;
            }
            // Registering before the body is written means a second XMIComponent for the same
            // entity, reached while the children are written, returns at the isExported check
            // instead of writing a duplicate.
            XMI11Export.addExportedElement(this.myElement, this.myID);
            string name = this.myElement.getPropertyValue("$name");
            Diagnostic.print(
                "Writing out " + this.myName +
                  ", name = " + name +
                  ", id = " + this.myID);
            this.myWriter.writeStartTag("UML", this.myName);
            this.myWriter.writeAttribute("xmi.id", this.myID);
            this.myWriter.writeAttribute("name", name, true);
            this.myWriter.writeAttribute("visibility", this.visibilityValue());
            this.myWriter.writeAttribute("isSpecification", this.isSpecificationValue());
            this.writeStereotype();
            // The element has a body only when it has children or a stereotype. Otherwise a
            // self-closing tag is written.
            if (((Container) this.myElement).childEntities().hasMoreElements() ||
                  this.myStereotype != null)
            {
                // Without the true flag the start tag is left open for content; the empty case at
                // the else branch closes it in place instead.
                this.myWriter.writeCloseBrasket();
                IEnumerator depenedncies = writeXMI11Content();
                // The Entity2DOM text is written raw after the owned elements and still inside the
                // component's element.
                this.myWriter.write(new Entity2DOM(this).ToString());
                this.myWriter.writeEndTag("UML", this.myName);
                // The returned dependencies are written after the component's end tag, as siblings
                // rather than nested content.
                while (depenedncies.MoveNext())
                {
                    // Each queued item must be an XMIElement; any other type fails the cast.
                    XMIElement dep = ((XMIElement) depenedncies.Current);
                    dep.writeXMI11Element();
                }
            }
            else
            {
                this.myWriter.writeCloseBrasket(true);
            }
        }
        public override Elrevia.Together.OpenAPI3.Model.Elements.Entity createRwiElement(Elrevia.Together.OpenAPI3.Model.Elements.Entity parent)
        {
            if (parent == null)
            {
                // A null parent fails before any stereotype lookup or creation is tried.
                throw new XMIException("xmi.import.error.cannot.create", "Component");
            }
            XMIStereotype stereotype = XMI11Import.getStereotype(this.myID);
            string metaclass = "Component";
            // A component stereotyped Interface is imported as an Interface. getMetaclass applies
            // the same rule, so the two always agree.
            if (stereotype != null && "Interface".Equals(stereotype.getName()))
            {
                metaclass = "Interface";
            }
            // The parent decides whether the chosen metaclass is allowed; a refusal throws, naming
            // the tag rather than the chosen metaclass.
            if (((Container) parent).canCreateChildEntity(metaclass, null))
            {
                this.myElement = ((Container) parent).createChildEntity(metaclass, null);
            }
            else
            {
                throw new XMIException("xmi.import.error.cannot.create", this.myName);
            }
            // A null result from createChildEntity is not an error here: it is logged and returned
            // as null.
            if (this.myElement != null)
            {
                // The metaclass printed comes from the created entity, so it reads Interface when
                // the stereotype switched it.
                Diagnostic.print("" + ((Element) this.myElement).getUniqueName().getMetaclass() + " '" + this.myElement.getPropertyValue("$name") + "' created successfully");
            }
            else
            {
                Diagnostic.print("Failed to create RwiElement");
            }
            Entity result = this.myElement;
            return result;
        }

        public override string getMetaclass()
        {
            string result = "Component";
            XMIStereotype stereotype = XMI11Import.getStereotype(this.myID);
            // The match is case-sensitive: a stereotype named "interface" leaves the result as
            // "Component".
            if (stereotype != null && "Interface".Equals(stereotype.getName()))
            {
                result = "Interface";
            }
            return result;
        }

        public override Elrevia.Together.OpenAPI3.Model.Elements.Entity setProperty(string name, string value)
        {
            // Unlike a note, a component throws on a null or empty name or a null value.
            if (name == null || name.Length == 0 || value == null)
            {
                throw new XMIException("xmi.import.error.cannot.set.property", name);
            }
            // An empty id passes the earlier null check but is neither stored nor registered.
            if ("xmi.id".Equals(name) && value.Length != 0)
            {
                this.myID = value;
                // The id is mapped to whatever entity myElement holds at the moment this property
                // is set.
                XMI11Import.addElement(value, this.myElement);
            }
            if ("name".Equals(name))
            {
                // setRwiName may return a different entity. replaceElement keeps the id map
                // pointing at the current one.
                Entity old_e = this.myElement;
                this.myElement = XMIAbstractElement.setRwiName(this.myElement, value);
                XMI11Import.replaceElement(old_e, this.myElement);
            }
            // Any other property name is accepted and ignored; for example
            // setProperty("visibility", "public") returns the element unchanged.
            Entity result = this.myElement;
            return result;
        }

        /// <summary>
        /// Writes the children as owned elements. Dependency and association links are handed to
        /// XMI11Export for output later. The returned enumerator is always empty, because nothing
        /// is ever added to the list.
        /// </summary>
        public virtual IEnumerator writeXMI11Content()
        {
            EntityEnumeration entities = ((Container) this.myElement).childEntities();
            ArrayList vector = new ArrayList();
            string metaclass;
            string name;
            while (entities.hasMoreElements())
            {
                Entity current_entity = entities.next();
                // The child's metaclass alone picks the branch below.
                metaclass = current_entity.getUniqueName().getMetaclass();
                name = ((PropertyMap) current_entity).getPropertyValue("$name");
                if ("Dependency Link".Equals(metaclass))
                {
                    // Dependency links are skipped in Rose-specific export when the current
                    // diagram is a Deployment Diagram.
                    if (XMI11Export.isRoseSpecificExport() && "Deployment Diagram".Equals(XMI11Export.getCurrentDiagram().getUniqueName().getMetaclass()))
                    {
                        // Skipping here also bypasses diagram registration and the export queue
                        // for this link.
                        continue;
                    }
                    // myDiagram can be null, for example when a role is built with a null diagram,
                    // so the link is then only queued for export.
                    if (this.myDiagram != null)
                    {
                        this.myDiagram.addDependency(current_entity);
                    }
                    // The Unisys export also writes a supplierDependency reference inline, using
                    // the link's model ID.
                    if (XMI11Export.isUnisysExport())
                    {
                        this.myWriter.writeStartTag("UML", "ModelElement.supplierDependency", true);
                        this.myWriter.writeStartTag("Foundation.Core.Dependency");
                        this.myWriter.writeAttribute("xmi.idref", XMI11Export.getModelID(current_entity));
                        this.myWriter.writeCloseBrasket(true);
                        this.myWriter.writeEndTag("UML", "ModelElement.supplierDependency");
                    }
                    // In Unisys output only the idref sits inside the component; the dependency
                    // element itself is queued after it.
                    XMI11Export.addDependency(new XMIDependency(this.myWriter, current_entity, this.myDiagram));

                }
                else
                {
                    // Association and aggregation links produce no inline output; both are queued
                    // as XMIAssociation.
                    if ("Association Link".Equals(metaclass) || "Aggregates Link".Equals(metaclass))
                    {
                        XMI11Export.addAssociation(new XMIAssociation(this.myWriter, current_entity, this.myDiagram));
                    }
                    else
                    {
                        if ("Object".Equals(metaclass))
                        {
                            // Each child gets its own Namespace.ownedElement wrapper instead of
                            // one shared wrapper around all children.
                            this.myWriter.writeStartTag("UML", "Namespace.ownedElement", true);
                            // Objects are written as classifier roles with no diagram, so their
                            // own links are not registered with a diagram.
                            XMIClassifierRole role = new XMIClassifierRole(this.myWriter, current_entity, null);
                            role.writeXMI11Element();
                            this.myWriter.writeEndTag("UML", "Namespace.ownedElement");
                        }
                        else
                        {
                            this.myWriter.writeStartTag("UML", "Namespace.ownedElement", true);
                            // Every metaclass not matched above falls through to ElementWriter.
                            ElementWriter.writeElement(this.myWriter, current_entity, null, true);
                            this.myWriter.writeEndTag("UML", "Namespace.ownedElement");
                        }
                    }
                }
            }
            IEnumerator enum1 = vector.GetEnumerator();
            return enum1;
        }
    }

}
