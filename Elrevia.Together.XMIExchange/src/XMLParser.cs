using System.Xml;
using Elrevia.Together.XMIExchange.util;

namespace Elrevia.Together.XMIExchange
{
	/// <summary>
	/// Receives the events of one XML element: nested tags, attributes and text.
	/// </summary>
	public interface XMLParserHandler
	{
		XMLParserHandler startElement(string uri, string localName, string qName);

		void endElement(string uri, string localName, string qName);

		void setAttribute(string url, string localName, string value);

		void setValue(string value);

		XMLParserErrorHandler getErrorHandler();
	}

	/// <summary>
	/// Decides whether an error in the XML itself ends the parse.
	/// </summary>
	public interface XMLParserErrorHandler
	{
		bool isCritical(XMLParserError error);
	}

	public class XMLParserError
	{
		private string myMessage;
		private int myLine;
		private int myColumn;

		public XMLParserError(string message, int line, int column)
		{
			myMessage = message;
			myLine = line;
			myColumn = column;
		}

		public virtual string getMessage()
		{
			return myMessage;
		}

		public virtual int getLine()
		{
			return myLine;
		}

		public virtual int getColumn()
		{
			return myColumn;
		}

		public override string ToString()
		{
			return myMessage + " (" + myLine + ":" + myColumn + ")";
		}
	}

	/// <summary>
	/// Reads an XML document and hands each element to the handler its parent's handler returns;
	/// the prefix of a tag ("UML:Class") is its namespace, the rest its local name.
	/// </summary>
	public class XMLParser
	{
		public virtual void parse(org.xml.sax.InputSource source, XMLParserHandler root)
		{
			java.util.Stack handlers = new java.util.Stack();
			XmlReaderSettings settings = new XmlReaderSettings();
			settings.DtdProcessing = DtdProcessing.Ignore;
			settings.XmlResolver = null;
			settings.IgnoreComments = true;
			// The encoding is a Java name (the export dialog's list), decoded as J# decodes it; a byte
			// order mark is no text.
			System.IO.TextReader text = source.getEncoding() == null ? new System.IO.StreamReader(source.getSystemId(), true)
				: (System.IO.TextReader)new System.IO.StringReader(com.ms.vjsharp.lang.StringImpl.createString((sbyte[])(object)System.IO.File.ReadAllBytes(source.getSystemId()), source.getEncoding()).TrimStart('\uFEFF'));
			XmlTextReader reader = new XmlTextReader(text);
			reader.Namespaces = false;
			reader.DtdProcessing = DtdProcessing.Ignore;
			reader.XmlResolver = null;
			XMLParserHandler current = root;
			try
			{
				while (reader.Read())
				{
					switch (reader.NodeType)
					{
						case XmlNodeType.Element:
							string qName = reader.Name;
							bool empty = reader.IsEmptyElement;
							handlers.push(current);
							current = current.startElement(prefix(qName), localName(qName), qName);
							for (int i = 0; i < reader.AttributeCount; i++)
							{
								reader.MoveToAttribute(i);
								if (!reader.Name.StartsWith("xmlns"))
								{
									current.setAttribute(prefix(reader.Name), localName(reader.Name), reader.Value);
								}
							}
							reader.MoveToElement();
							if (empty)
							{
								current.endElement(prefix(qName), localName(qName), qName);
								current = (XMLParserHandler)handlers.pop();
							}
							break;
						case XmlNodeType.Text:
						case XmlNodeType.CDATA:
							current.setValue(reader.Value);
							break;
						case XmlNodeType.EndElement:
							current.endElement(prefix(reader.Name), localName(reader.Name), reader.Name);
							current = (XMLParserHandler)handlers.pop();
							break;
					}
				}
			}
			catch (XmlException exception)
			{
				XMLParserError error = new XMLParserError(exception.Message, exception.LineNumber, exception.LinePosition);
				XMLParserErrorHandler errorHandler = current.getErrorHandler();
				if (errorHandler == null || errorHandler.isCritical(error))
				{
					throw new XMIException("xmi.import.error.parse", error.ToString());
				}
				Diagnostic.print(error.ToString());
			}
			finally
			{
				reader.Close();
			}
		}

		private static string prefix(string qName)
		{
			int separator = qName.IndexOf(':');
			return separator < 0 ? "" : qName.Substring(0, separator);
		}

		private static string localName(string qName)
		{
			int separator = qName.IndexOf(':');
			return separator < 0 ? qName : qName.Substring(separator + 1);
		}
	}
}
