/*
 * Writes a link entity as a self-closed XMI 1.1 UML Comments element whose name describes the
 * link's destination. The constructor sets the diagram element id and writes tagged values, and
 * writeXMI11Element then emits id, name, visibility, specification flag and stereotype.
 */
using System;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.XMIExchange.util;

namespace Elrevia.Together.XMIExchange.elements
{
    public class XMIComments: XMIElementImpl
    {
        public const string COMMENTS = "Comments";

        public XMIComments(Elrevia.Together.XMIExchange.util.XMLWriter writer, Elrevia.Together.OpenAPI3.Model.Elements.Entity element): base(writer, element)
        {
            this.myName = "Comments";
            this.myID = XMI11Export.getDiagramElementID(this.myElement);
            this.writeTaggedValues();
        }

        public override void writeXMI11Element()
        {
            base.writeXMI11Element();
            // The name joins the destination's string form and its $name, e.g. "Connected to X :
            // Order" for a destination whose string form is X and whose $name is Order; myElement
            // must be a Link and its destination a PropertyMap, or the casts throw.
            string note = "Connected to " + ((Object) ((Link) this.myElement).Destination) + " : " + ((PropertyMap) ((Link) this.myElement).Destination).getPropertyValue("$name");
            Diagnostic.print(
                "Writing out " + this.myName +
                  ", name = " + note +
                  ", id = " + this.myID);
            this.myWriter.writeStartTag("UML", this.myName);
            this.myWriter.writeAttribute("xmi.id", this.myID);
            this.myWriter.writeAttribute("name", note, true);
            this.myWriter.writeAttribute("visibility", this.visibilityValue());
            this.myWriter.writeAttribute("isSpecification", this.isSpecificationValue());
            this.writeStereotype();
            this.myWriter.writeCloseBrasket(true);
        }
    }
}
