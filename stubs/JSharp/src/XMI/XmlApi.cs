// Stands in for the XML parts of the J# class library used by the XMI exchange (XMIExchange): the SAX
// input source, the DOM document builder (javax.xml.parsers, org.w3c.dom) and the Xerces DOM
// serializer (org.apache.xml.serialize), over System.Xml. Called members only.
using System.Xml;

namespace org.xml.sax
{
	public partial class InputSource
	{
		private string systemId;
		private string encoding;

		public InputSource(string systemId) { this.systemId = systemId; }
		public virtual string getSystemId() { return systemId; }
		public virtual void setEncoding(string encoding) { this.encoding = encoding; }
		public virtual string getEncoding() { return encoding; }
	}
}

namespace org.w3c.dom
{
	public partial class Node
	{
		internal XmlNode node;
		internal Node(XmlNode node) { this.node = node; }
		public virtual Node appendChild(Node child) { node.AppendChild(child.node); return child; }
		public virtual Node removeChild(Node child) { node.RemoveChild(child.node); return child; }
	}

	public partial class Attr : Node
	{
		internal Attr(XmlAttribute attribute) : base(attribute) { }
		public virtual void setValue(string value) { node.Value = value; }
	}

	public partial class Element : Node
	{
		internal Element(XmlElement element) : base(element) { }
		/// <summary>
		/// Always returns null, whereas DOM returns the attribute this one replaced, if the element
		/// already had one of the same name.
		/// </summary>
		public virtual Attr setAttributeNode(Attr attribute) { ((XmlElement)node).SetAttributeNode((XmlAttribute)attribute.node); return null; }
	}

	public partial class Document : Node
	{
		internal Document(XmlDocument document) : base(document) { }
		public virtual Element createElement(string name) { return new Element(((XmlDocument)node).CreateElement(name)); }
		public virtual Attr createAttribute(string name) { return new Attr(((XmlDocument)node).CreateAttribute(name)); }
		/// <summary>
		/// Each call wraps the root in a new Element, so two calls give different objects, unlike
		/// DOM, which returns the same node each time.
		/// </summary>
		public virtual Element getDocumentElement() { XmlElement root = ((XmlDocument)node).DocumentElement; return root == null ? null : new Element(root); }
		internal XmlDocument xml { get { return (XmlDocument)node; } }
	}
}

namespace javax.xml.parsers
{
	public partial class ParserConfigurationException : java.lang.Exception
	{
		public ParserConfigurationException() { }
	}

	public partial class DocumentBuilder
	{
		public virtual org.w3c.dom.Document newDocument() { return org.w3c.dom.DocumentFactory.create(); }
	}

	public partial class DocumentBuilderFactory
	{
		public static DocumentBuilderFactory newInstance() { return new DocumentBuilderFactory(); }
		/// <summary>
		/// In this stub, this setter and the next two ignore their argument, unlike the library,
		/// where they configure how the builder parses.
		/// </summary>
		public virtual void setValidating(bool value) { }
		public virtual void setExpandEntityReferences(bool value) { }
		public virtual void setIgnoringComments(bool value) { }
		public virtual DocumentBuilder newDocumentBuilder() { return new DocumentBuilder(); }
	}
}

namespace org.w3c.dom
{
	internal static class DocumentFactory
	{
		internal static Document create() { return new Document(new XmlDocument()); }
		internal static XmlDocument xml(Document document) { return document.xml; }
	}
}

namespace org.apache.xml.serialize
{
	public partial class OutputFormat
	{
		internal string encoding;
		internal bool indenting;
		public OutputFormat(string method, string encoding, bool indenting) { this.encoding = encoding; this.indenting = indenting; }
	}

	public partial interface DOMSerializer
	{
		void serialize(org.w3c.dom.Document document);
	}

	public partial class Serializer : DOMSerializer
	{
		private java.io.Writer output;
		private OutputFormat format;
		internal Serializer(java.io.Writer output, OutputFormat format) { this.output = output; this.format = format; }
		public virtual DOMSerializer asDOMSerializer() { return this; }

		public virtual void serialize(org.w3c.dom.Document document)
		{
			System.IO.StringWriter text = new System.IO.StringWriter();
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = format.indenting;
			settings.OmitXmlDeclaration = true;
			using (XmlWriter writer = XmlWriter.Create(text, settings))
			{
				org.w3c.dom.DocumentFactory.xml(document).WriteTo(writer);
			}
			output.write("<?xml version=\"1.0\" encoding=\"" + format.encoding + "\"?>\n" + text.ToString() + "\n");
		}
	}

	public partial class SerializerFactory
	{
		/// <summary>
		/// The method is ignored, so the serializer always writes XML, whereas the library picks an
		/// HTML or text serializer by method.
		/// </summary>
		public static SerializerFactory getSerializerFactory(string method) { return new SerializerFactory(); }
		public virtual Serializer makeSerializer(java.io.Writer output, OutputFormat format) { return new Serializer(output, format); }
	}
}
