/*
 * Writes a note entity as an XMI 1.1 UML Comment and, on import, builds a note from parsed Comment
 * attributes. On export, writeXMI11Element emits the comment once per entity, chooses where its
 * text goes by export flavour, and lists the IDs that fill__annotatedElements collects from the
 * note's links. On import, createRwiElement runs first to create the Note under its parent, after
 * which setProperty, setValue and setReference store the text, the XMI id and references.
 * References are not resolved here but handed to XMI11Import.addNoteLink together with this
 * object.
 */
using System;
using System.Collections;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.XMIExchange.util;

namespace Elrevia.Together.XMIExchange.elements
{
    public class XMIComment: XMIElementImpl
    {
        public const string COMMENT = "Comment";
        public const string COMMENT_ANNOTATEDELEMENT = "Comment.annotatedElement";
        /// <summary>
        /// Attribute name under which an annotated element's id arrives in setProperty; any
        /// non-empty value is passed on as a note link.
        /// </summary>
        public const string ROSE_ANNOTATEDELEMENT = "annotatedElement";

        /// <summary>
        /// Used on import, where myElement stays unset until createRwiElement creates the Note.
        /// </summary>
        public XMIComment()
        {
        }

        public XMIComment(Elrevia.Together.XMIExchange.util.XMLWriter writer, Elrevia.Together.OpenAPI3.Model.Elements.Entity element, XMIDiagram diagram): base(writer, element, diagram)
        {
            this.myID = XMI11Export.getDiagramElementID(this.myElement);
            this.myName = "Comment";
            string color =  "Note:Font.Blue= 0,Font.Green= 0,Font.Red= 0,Font.FaceName=Arial,Font.Size= 10,Font.Bold=0,Font.Italic=0,Font.Strikethrough=0,Font.Underline=0,LineColor.Blue= 51,LineColor.Green= 0,LineColor.Red= 153,FillColor.Blue= 204,FillColor.Green= 255,FillColor.Red= 255,FillColor.Transparent=1,";
            this.writeTaggedValues();
        }

        /// <summary>
        /// Collects one XMI id per link child of the note, taking the end that is not the note
        /// itself: the source, or the destination when the source is the note. A link whose chosen
        /// end is null is skipped, and an id is added once per link, so duplicates are kept. The
        /// note is cast to Container and each child to Link, so any other kind of child raises
        /// InvalidCastException.
        /// </summary>
        private IEnumerator fill__annotatedElements ()
        {
            ArrayList vector = new ArrayList();
            EntityEnumeration links = ((Container) this.myElement).childEntities();
            if (links.hasMoreElements())
            {
                while (links.hasMoreElements())
                {
                    Link link = ((Link) links.next());
                    Entity target = ((Entity) link.Source);
                    if (target == null)
                    {
                        continue;
                    }
                    else
                    {
                        if (target.Equals(this.myElement))
                        {
                            target = ((Entity) link.Destination);
                            if (target == null)
                            {
                                continue;
                            }
                        }
                    }
                    string metaclass = target.getUniqueName().getMetaclass();
                    string modelId = null;
                    // Objects, nodes and state or activity diagram elements are referenced by
                    // their model id; every other metaclass by its element id.
                    if (("Object".Equals(metaclass)) ||
                        ("Node".Equals(metaclass)) ||
                        ("State".Equals(metaclass)) ||
                        ("Start State".Equals(metaclass)) ||
                        ("End State".Equals(metaclass)) ||
                        ("Decision".Equals(metaclass)) ||
                        ("Activity".Equals(metaclass)) ||
                        ("Synchronization Bar".Equals(metaclass)) ||
                        ("History".Equals(metaclass)))
                    {
                        modelId = XMI11Export.getModelID(target);
                    }
                    else
                    {
                        modelId = XMI11Export.getElementID(target);
                    }
                    vector.Add(modelId);
                }
            }
            IEnumerator enum1 = vector.GetEnumerator();
            return enum1;
        }

        public override void writeXMI11Element()
        {
            XMIComment __this = this;
            // The base class writes first and the already-exported check follows it, so a repeated
            // call still runs base.writeXMI11Element but writes no second Comment.
            base.writeXMI11Element();
            if (XMI11Export.isExported(this.myElement))
            {
                return ;
            }
            // Recording the export before writing means any later request for this entity returns
            // at the check above.
            XMI11Export.addExportedElement(this.myElement, this.myID);
            string xmi_comment = this.myElement.getPropertyValue("$note_text");
            Diagnostic.print(
                "Writing out " + this.myName +
                  ", text = " + xmi_comment +
                  ", id = " + this.myID);
            this.myWriter.writeStartTag("UML", this.myName);
            this.myWriter.writeAttribute("xmi.id", this.myID);
            this.myWriter.writeAttribute("visibility", this.visibilityValue());
            this.myWriter.writeAttribute("isSpecification", this.isSpecificationValue());
            this.writeStereotype();
            IEnumerator annotated__elements = __this.fill__annotatedElements();
            // Rose flavour keeps the text in the name attribute on one line: CRs are removed and
            // LFs become spaces, so "a\r\nb" is written as "a b"; missing text gives an empty
            // name.
            if (XMI11Export.isRoseSpecificExport())
            {
                if (xmi_comment != null)
                {
                    xmi_comment = TextUtil.replace(xmi_comment, "\r", "");
                    xmi_comment = TextUtil.replace(xmi_comment, "\n", " ");
                    this.myWriter.writeAttribute("name", xmi_comment);
                }
                else
                {
                    this.myWriter.writeAttribute("name", "");
                }
                this.myWriter.writeCloseBrasket();
            }
            else
            {
                // Other flavours close the start tag and put the text, unaltered, into a
                // ModelElement.name child as CDATA; with no text that child is empty.
                this.myWriter.writeCloseBrasket();
                this.myWriter.writeStartTag("UML", "ModelElement.name", true);
                if (xmi_comment != null)
                {
                    this.myWriter.writeCDATA(xmi_comment);
                }
                this.myWriter.writeEndTag("UML", "ModelElement.name");
            }
            // The Comment.annotatedElement wrapper appears only when there is at least one id,
            // holding one self-closed reference per id; Unisys exports use the unprefixed
            // Foundation.Core.ModelElement tag instead of UML:ModelElement.
            if (annotated__elements.MoveNext())
            {
                this.myWriter.writeStartTag("UML", "Comment.annotatedElement", true);
                do
                {
                    string modelId = ((string) annotated__elements.Current);
                    if (XMI11Export.isUnisysExport())
                    {
                        this.myWriter.writeStartTag("Foundation.Core.ModelElement");
                        this.myWriter.writeAttribute("xmi.idref", modelId);
                        this.myWriter.writeCloseBrasket(true);
                    }
                    else
                    {

                        this.myWriter.writeStartTag("UML", "ModelElement");
                        this.myWriter.writeAttribute("xmi.idref", modelId);
                        this.myWriter.writeCloseBrasket(true);
                    }
                }
                while (annotated__elements.MoveNext());
                this.myWriter.writeEndTag("UML", "Comment.annotatedElement");
            }
            // The string form of an Entity2DOM built from this object is written raw inside the
            // Comment, before its end tag.
            this.myWriter.write(new Entity2DOM(this).ToString());
            this.myWriter.writeEndTag("UML", this.myName);
            // A note whose text_only property is "True" gets a text_only tagged value with an
            // empty value, handed to XMI11Export.addTaggedValue instead of being written here.
            bool is_text_only = this.myElement.hasPropertyValue("text_only", "True");
            if (is_text_only)
            {
                XMITaggedValue tag_value = new XMITaggedValue(this.myWriter, this.myID, "text_only", "");
                XMI11Export.addTaggedValue(tag_value);
            }
        }

        /// <summary>
        /// Creates the Note child under parent and keeps it in myElement; a null parent, or one
        /// that refuses a Note, throws XMIException. The parent is cast to Container, so other
        /// entities raise InvalidCastException.
        /// </summary>
        public override Elrevia.Together.OpenAPI3.Model.Elements.Entity createRwiElement(Elrevia.Together.OpenAPI3.Model.Elements.Entity parent)
        {
            if (parent == null)
            {
                throw new XMIException("xmi.import.error.cannot.create.null", "Note");
            }
            Diagnostic.print("Create Note in " + ((Object) parent));
            if (((Container) parent).canCreateChildEntity("Note", null))
            {
                this.myElement = ((Container) parent).createChildEntity("Note", null);
            }
            else
            {
                throw new XMIException("xmi.import.error.cannot.create", "Note");
            }
            Entity result = this.myElement;
            return result;
        }

        /// <summary>
        /// Stores text in the note's $note_text property after turning each literal
        /// "&amp;#x000d;&amp;#x000a;" sequence into a single LF. Without an element it throws only
        /// on import pass 2 and otherwise does nothing. If the property cannot be set, the
        /// XMIException carries the property name and the text.
        /// </summary>
        public virtual void setText(string text)
        {
            if (this.myElement == null)
            {
                if (XMI11Import.getPass() == 2)
                {
                    throw new XMIException("xmi.import.error.cannot.set.property.null", "$note_text");
                }
            }
            else
            {
                if (text != null)
                {
                    text = TextUtil.replace(text, "&#x000d;&#x000a;", "\n");
                }
                if (this.myElement.canSetPropertyValue("$note_text", text))
                {
                    this.myElement.setPropertyValue("$note_text", text);
                }
                else
                {
                    throw new XMIException("xmi.import.error.cannot.set.property2", "$note_text", text);
                }
            }
        }

        /// <summary>
        /// Same as setText, except that an XMIException is printed and not rethrown, so the import
        /// goes on.
        /// </summary>
        public override void setValue(string value)
        {
            try
            {
                this.setText(value);
            }
            catch (XMIException exc)
            {
                exc.printStackTrace();
            }
        }

        /// <summary>
        /// An empty name or a null value changes nothing. "name" becomes the note text, a non-empty
        /// annotatedElement value is registered as a note link, and a non-empty xmi.id becomes myID
        /// and is mapped to the element in XMI11Import; any other name is ignored. The element is
        /// returned in every case.
        /// </summary>
        public override Elrevia.Together.OpenAPI3.Model.Elements.Entity setProperty(string name, string value)
        {
            Entity result;
            if (name == null || name.Length == 0 || value == null)
            {
                result = this.myElement;
            }
            else
            {
                if ("name".Equals(name))
                {
                    this.setText(value);
                }
                else
                {
                    if (ROSE_ANNOTATEDELEMENT.Equals(name) && value.Length != 0)
                    {
                        Diagnostic.print(
                            "Setting comment reference " + value);
                        XMI11Import.addNoteLink(this, value);
                    }
                    else
                    {
                        if ("xmi.id".Equals(name) && value.Length != 0)
                        {
                            this.myID = value;
                            XMI11Import.addElement(value, this.myElement);
                        }
                    }
                }
                result = this.myElement;
            }
            return result;
        }

        /// <summary>
        /// Registers idref as a note link, like an annotatedElement attribute, but with no check
        /// for an empty value.
        /// </summary>
        public override void setReference(string idref)
        {
            {
                Diagnostic.print(
                    "Setting comment reference " + idref);
                XMI11Import.addNoteLink(this, idref);
            }
        }
    }
}
