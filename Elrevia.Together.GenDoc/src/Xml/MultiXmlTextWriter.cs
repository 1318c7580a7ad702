/*
 * Receives the output of the documentation style sheet and splits it into files. Everything
 * written inside a <document href="..."> element of the REDIRECT_NS namespace goes to the file the
 * href names, relative to the current folder (its folders are created); the listener hears of each
 * file as it is opened. All other output goes to the stream given to the constructor.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using Elrevia.Together.XMLExport;

namespace Elrevia.Together.GenDoc.Xml
{
	/// <summary>
	/// Every Write method decides per call whether output goes to the open file writer or to the
	/// base stream; the fields below track which phase of a redirect document the writer is in.
	/// </summary>
	public class MultiXmlTextWriter : XmlTextWriter
	{
		public const string REDIRECT_NS = "urn:elrevia:gendoc:redirect";

		private Encoding myEncoding;
		private ExportListener myListener;
		/// <summary>
		/// Null until the first content after the document element's attributes, and null again
		/// once that element ends.
		/// </summary>
		private XmlTextWriter myFileWriter;
		private bool myDocumentStarted;
		/// <summary>
		/// myInHref is true inside any attribute of the document element before its file opens;
		/// myCollect marks that attribute as the unprefixed href whose text goes to myHref.
		/// </summary>
		private bool myInHref;
		private bool myCollect;
		private StringBuilder myHref;
		/// <summary>
		/// Number of elements open inside the current document; zero means the next end tag closes
		/// the document element itself.
		/// </summary>
		private int myDepth;

		public MultiXmlTextWriter(Stream stream, Encoding encoding, ExportListener listener) : base(stream, encoding)
		{
			myEncoding = encoding;
			myListener = listener;
		}

		/// <summary>
		/// Reading this opens the file on the first output after the document element's attributes,
		/// so the href is complete before it is used.
		/// </summary>
		private bool Redirected
		{
			get
			{
				if (myHref != null && !myInHref && myFileWriter == null)
				{
					OpenFile(myHref.ToString());
				}
				return myFileWriter != null;
			}
		}

		private void OpenFile(string href)
		{
			// A relative href resolves against the process's current directory.
			string path = Path.GetFullPath(href);
			string dir = Path.GetDirectoryName(path);
			if (!Directory.Exists(dir))
			{
				Directory.CreateDirectory(dir);
			}
			if (myListener != null)
			{
				// The listener gets the href as written, not the full path.
				myListener.exportMessage(href);
			}
			myFileWriter = new XmlTextWriter(path, myEncoding);
			// Copies this writer's indenting into the file.
			myFileWriter.Formatting = Formatting;
		}

		public override void WriteStartElement(string prefix, string localName, string ns)
		{
			// A document element met while one is already open is not a redirect; it is written
			// into the current file as an ordinary element.
			if (!myDocumentStarted && ns == REDIRECT_NS && localName == "document")
			{
				myDocumentStarted = true;
				myHref = new StringBuilder();
				myDepth = 0;
				return;
			}
			if (Redirected)
			{
				myDepth++;
				myFileWriter.WriteStartElement(prefix, localName, ns);
			}
			else
				base.WriteStartElement(prefix, localName, ns);
		}

		public override void WriteEndElement()
		{
			if (EndOfDocument())
				return;
			if (Redirected)
			{
				myDepth--;
				myFileWriter.WriteEndElement();
			}
			else
				base.WriteEndElement();
		}

		public override void WriteFullEndElement()
		{
			if (EndOfDocument())
				return;
			if (Redirected)
			{
				myDepth--;
				myFileWriter.WriteFullEndElement();
			}
			else
				base.WriteFullEndElement();
		}

		/// <summary>Closes the current file when its document element ends.</summary>
		private bool EndOfDocument()
		{
			if (!myDocumentStarted || myDepth > 0)
				return false;
			if (Redirected)
			{
				myFileWriter.Close();
			}
			// Resetting this state lets the next document element start a new file.
			myFileWriter = null;
			myHref = null;
			myDocumentStarted = false;
			return true;
		}

		public override void WriteStartAttribute(string prefix, string localName, string ns)
		{
			if (myDocumentStarted && myFileWriter == null)
			{
				// Attributes of the document element: the href is kept, namespace declarations dropped.
				myInHref = true;
				// Other attributes are still swallowed, but their text is dropped.
				myCollect = localName == "href" && (ns == null || ns.Length == 0);
				return;
			}
			if (Redirected)
				myFileWriter.WriteStartAttribute(prefix, localName, ns);
			else
				base.WriteStartAttribute(prefix, localName, ns);
		}

		public override void WriteEndAttribute()
		{
			if (myInHref)
			{
				myInHref = false;
				myCollect = false;
				return;
			}
			if (Redirected)
				myFileWriter.WriteEndAttribute();
			else
				base.WriteEndAttribute();
		}

		public override void WriteString(string text)
		{
			if (myInHref)
			{
				// An attribute's text may arrive in several calls, and they are appended in order.
				if (myCollect)
					myHref.Append(text);
				return;
			}
			if (Redirected)
				myFileWriter.WriteString(text);
			else
				base.WriteString(text);
		}

		public override void WriteRaw(string data)
		{
			if (Redirected)
				myFileWriter.WriteRaw(data);
			else
				base.WriteRaw(data);
		}

		/// <summary>
		/// Routing through the string overload keeps the redirect decision in one place.
		/// </summary>
		public override void WriteRaw(char[] buffer, int index, int count)
		{
			WriteRaw(new string(buffer, index, count));
		}

		/// <summary>
		/// Going through WriteString lets char input take part in href collection too.
		/// </summary>
		public override void WriteChars(char[] buffer, int index, int count)
		{
			WriteString(new string(buffer, index, count));
		}

		public override void WriteWhitespace(string ws)
		{
			if (myInHref)
				return;
			if (Redirected)
				myFileWriter.WriteWhitespace(ws);
			else
				base.WriteWhitespace(ws);
		}

		public override void WriteComment(string text)
		{
			if (Redirected)
				myFileWriter.WriteComment(text);
			else
				base.WriteComment(text);
		}

		public override void WriteCData(string text)
		{
			if (Redirected)
				myFileWriter.WriteCData(text);
			else
				base.WriteCData(text);
		}

		public override void WriteProcessingInstruction(string name, string text)
		{
			if (Redirected)
				myFileWriter.WriteProcessingInstruction(name, text);
			else
				base.WriteProcessingInstruction(name, text);
		}

		public override void WriteEntityRef(string name)
		{
			if (Redirected)
				myFileWriter.WriteEntityRef(name);
			else
				base.WriteEntityRef(name);
		}

		public override void WriteCharEntity(char ch)
		{
			if (Redirected)
				myFileWriter.WriteCharEntity(ch);
			else
				base.WriteCharEntity(ch);
		}

		public override void WriteDocType(string name, string pubid, string sysid, string subset)
		{
			if (Redirected)
				myFileWriter.WriteDocType(name, pubid, sysid, subset);
			else
				base.WriteDocType(name, pubid, sysid, subset);
		}

		/// <summary>
		/// Both writers are flushed, so all output so far is pushed out whichever side it went to.
		/// </summary>
		public override void Flush()
		{
			if (myFileWriter != null)
				myFileWriter.Flush();
			base.Flush();
		}

		/// <summary>
		/// A document file that is still open is closed as well, before the base stream.
		/// </summary>
		public override void Close()
		{
			if (myFileWriter != null)
				myFileWriter.Close();
			myFileWriter = null;
			base.Close();
		}
	}
}
