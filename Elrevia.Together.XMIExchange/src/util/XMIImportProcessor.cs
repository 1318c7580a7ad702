/*
 * Defers one parse pass: the constructor captures the pass number, parser, input source and root
 * handler, and execute sets the pass on XMI11Import and then parses the stream with the root
 * handler, returning null.
 */
using Elrevia.Together.OpenAPI3.Model;
using Elrevia.Together.OpenAPI3.Model.Utils.Batch;
using Elrevia.Together.XMIExchange.handlers;
using com.ms.vjsharp.cor;
using org.xml.sax;

namespace Elrevia.Together.XMIExchange.util
{
	[global::com.ms.vjsharp.cor.JavaInterfaces("1;Elrevia/Together/OpenAPI3/Model/Utils/Batch/ModelBatchProcessor;")]
	public class XMIImportProcessor : ModelBatchProcessor
	{
		private int m_Pass;

		private XMLParser m_Parser;

		private InputSource m_Stream;

		private XMIHandler m_Root;

		public XMIImportProcessor(int pass, XMLParser parser, InputSource stream, XMIHandler root)
		{
			m_Pass = pass;
			m_Parser = parser;
			m_Stream = stream;
			m_Root = root;
		}

		public virtual object execute(object[] parameters)
		{
			// Set before parse so the pass value is already in place when the parser calls into
			// the handler.
			XMI11Import.setPass(m_Pass);
			m_Parser.parse(m_Stream, m_Root);
			return null;
		}
	}
}
