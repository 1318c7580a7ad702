/*
 * Builds an XMI.extension fragment for one exported element, but only when extended XMI export is
 * switched on at construction; otherwise ToString yields an empty string. The constructor records
 * the model entity and the XMI element and creates an empty DOM document. ToString then builds the
 * extension element carrying the extender name and the element's ID, lets fillEntityElement add
 * content to its entity child, and serializes the result to UTF-8 text. The base fillEntityElement
 * adds nothing, so all content comes from overrides.
 */
using java.lang;
using java.io;
using com.ms.vjsharp.lang;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.XMIExchange.elements;
using org.w3c.dom;
using javax.xml.parsers;
using org.apache.xml.serialize;
namespace Elrevia.Together.XMIExchange.util
{
	public class Entity2DOM
	{
                public const string ENTITY_NODE = "entity";
                public Entity myEntity = null;
                public XMIAbstractElement myXmiEl = null;
                public Document xmiExtensionNode = null;
                private bool useExtendedXMIProperties = false;


         /// <summary>
         /// Leaves extended output off, so ToString on an instance made this way returns an empty
         /// string.
         /// </summary>
         public Entity2DOM()
         {
             myEntity = null;
             myXmiEl = null;
             xmiExtensionNode = null;
             this.useExtendedXMIProperties = false;
         }

         public  Entity2DOM(XMIAbstractElement xmiElement)
         {
             // The flag is read once here; when it is off, no document is created and the other
             // fields stay null.
             useExtendedXMIProperties = XMI11Export.isExportExtendedXMI();
             if(useExtendedXMIProperties) {
                 myEntity = xmiElement.getRwiElement();
                 myXmiEl = xmiElement;
                 initialize();
             }
         }

         private void initialize()
         {
            DocumentBuilderFactory factory = DocumentBuilderFactory.newInstance();
            factory.setValidating(false);
            factory.setExpandEntityReferences(false);
            factory.setIgnoringComments(false);
            try {
                xmiExtensionNode = factory.newDocumentBuilder().newDocument();
            } catch (ParserConfigurationException pce) {
                pce.printStackTrace();
                // Without a document ToString has nothing to build on, so extended output is
                // switched off and ToString returns an empty string.
                this.useExtendedXMIProperties = false;
            }
	 }

// returns stringified XML fragment

         public override string ToString()
        {
            if(!useExtendedXMIProperties)
                return "";

            ByteArrayOutputStream buf = new ByteArrayOutputStream();

            try {

                // create structure
                org.w3c.dom.Element xmiNode = xmiExtensionNode.createElement("XMI.extension");
                setNodeAttribs(xmiNode);

                org.w3c.dom.Element entityNode = xmiExtensionNode.createElement(ENTITY_NODE);

                fillEntityElement(entityNode);

                xmiNode.appendChild(entityNode);


                // A DOM document holds a single document element, so the one left by an earlier
                // ToString call is removed before the new one is attached.
                if (xmiExtensionNode.getDocumentElement() != null)
                    xmiExtensionNode.removeChild(xmiExtensionNode.getDocumentElement());
                xmiExtensionNode.appendChild(xmiNode);

                OutputStreamWriter @out= new OutputStreamWriter(buf, "UTF8");
                // The third OutputFormat argument turns on indenting of the serialized XML.
                Serializer serializer =
                SerializerFactory.getSerializerFactory("xml").makeSerializer(@out,
                    new OutputFormat("text",
                                     "utf8",
                                     true));
                DOMSerializer domSerializer =
                      serializer.asDOMSerializer();
                domSerializer.serialize(xmiExtensionNode);
                @out.close();
            }
            catch(java.io.UnsupportedEncodingException e)
            {
                e.printStackTrace();
            }
            catch(java.io.IOException e)
            {
                e.printStackTrace();
            }

            // On an I/O error the exception is only printed, and whatever reached the buffer is
            // still returned.
            string res = buf.toString("UTF8");

            // Keeps the text from the first '<' at or after index 2. When the output opens with an
            // XML declaration, this drops it, so only the XMI.extension element is returned.
            int index = StringImpl.indexOf(res, "<", 2);
            res = StringImpl.substring(res, index);
            return res;
        }

         /// <summary>
         /// Hook for subclasses to fill the entity element; it runs inside ToString, before that
         /// element is attached to the document.
         /// </summary>
         public virtual void fillEntityElement(org.w3c.dom.Element node)
        {
	}


         private void setNodeAttribs(org.w3c.dom.Element xmiNode)
        {
            Attr attr;

                attr = xmiExtensionNode.createAttribute("xmi.extender");
                attr.setValue("Together Edition for Visual Studio .NET");
                xmiNode.setAttributeNode(attr);

                attr = xmiExtensionNode.createAttribute("xmi.idref");
                attr.setValue(myXmiEl.getId());
                xmiNode.setAttributeNode(attr);
    }
    } // end of class Entity2DOM
} // end of package
