/*
 * Writes indented XML text to a file opened at the given output path, in the named encoding. One
 * indent string grows by a space with each start tag and shrinks with each end tag or self-closed
 * element, so nesting shows as leading spaces on each new line. A start tag is left open unless
 * asked otherwise, letting callers add attributes with writeAttribute and then close it with
 * writeCloseBrasket; attribute values and CDATA text pass through escape. Calls must stay
 * balanced: each start tag needs a matching end tag or writeCloseBrasket(true).
 */
using java.io;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using java.lang;

namespace Elrevia.Together.XMIExchange.util
{
	public class XMLWriter : global::java.io.OutputStreamWriter 
	{
		private string indent;

		[global::com.ms.vjsharp.cor.JavaThrownExceptions("1;java/io/IOException;")]
		public XMLWriter(string output, string enc) : base(new global::java.io.FileOutputStream(output), enc)
		{
			indent = "";
		}

		[global::com.ms.vjsharp.cor.JavaThrownExceptions("1;java/io/IOException;")]
		public virtual void writeAttribute(string name, string value)
		{
			writeAttribute(name, value, false);
		}

		[global::com.ms.vjsharp.cor.JavaThrownExceptions("1;java/io/IOException;")]
		public virtual void writeAttribute(string name, string value, bool nextString)
		{
			// Attributes with no name or a null value are dropped; an empty value still writes the
			// attribute with empty quotes. Example: name "id", value "a<b" writes " id =
			// 'a&lt;b'".
			if (name == null || name.Length == 0 || value == null)
			{
				return;
			}
			if (nextString)
			{
				// With nextString the attribute starts a new line, indented four spaces plus the
				// current indent.
				write("\n    ");
				write(indent);
			}
			write(" ");
			write(name);
			write(" = '");
			write(escape(value));
			write("'");
		}

		[global::com.ms.vjsharp.cor.JavaThrownExceptions("1;java/io/IOException;")]
		public virtual void writeStartTag(string name)
		{
			writeStartTag(null, name, false);
		}

		[global::com.ms.vjsharp.cor.JavaThrownExceptions("1;java/io/IOException;")]
		public virtual void writeStartTag(string name, bool appendCloseBrasket)
		{
			writeStartTag(null, name, appendCloseBrasket);
		}

		[global::com.ms.vjsharp.cor.JavaThrownExceptions("1;java/io/IOException;")]
		public virtual void writeStartTag(string prefix, string name)
		{
			writeStartTag(prefix, name, false);
		}

		[global::com.ms.vjsharp.cor.JavaThrownExceptions("1;java/io/IOException;")]
		public virtual void writeStartTag(string prefix, string name, bool appendCloseBrasket)
		{
			// A null or empty name writes nothing and leaves the indent unchanged, just as
			// writeEndTag skips such a name, so the two still balance.
			if (name == null || name.Length == 0)
			{
				return;
			}
			write("\n");
			write(indent);
			write("<");
			// Example: prefix "UML" and name "Class" write "<UML:Class".
			if (prefix != null && prefix.Length != 0)
			{
				write(prefix);
				write(":");
			}
			write(name);
			if (appendCloseBrasket)
			{
				write(">");
			}
			// The indent grows even when the tag is left open, so the later end tag or
			// writeCloseBrasket(true) must take it back.
			indent = indent + " ";
		}

		[global::com.ms.vjsharp.cor.JavaThrownExceptions("1;java/io/IOException;")]
		public virtual void writeEndTag(string name)
		{
			writeEndTag(null, name);
		}

		[global::com.ms.vjsharp.cor.JavaThrownExceptions("1;java/io/IOException;")]
		public virtual void writeEndTag(string prefix, string name)
		{
			if (name == null || name.Length == 0)
			{
				return;
			}
			// Shrinking first puts the end tag at the same depth as its start tag; with an empty
			// indent, Substring gets a length of -1 and throws ArgumentOutOfRangeException.
			indent = indent.Substring(0, indent.Length - 1);
			write("\n");
			write(indent);
			write("</");
			if (prefix != null && prefix.Length != 0)
			{
				write(prefix);
				write(":");
			}
			write(name);
			write(">");
		}

		[global::com.ms.vjsharp.cor.JavaThrownExceptions("1;java/io/IOException;")]
		public virtual void writeCloseBrasket()
		{
			write(">");
		}

		[global::com.ms.vjsharp.cor.JavaThrownExceptions("1;java/io/IOException;")]
		public virtual void writeCloseBrasket(bool emptyElement)
		{
			if (emptyElement)
			{
				write("/>");
				// A self-closed element gets no end tag, so the space added by its start tag is
				// removed here instead.
				indent = indent.Substring(0, indent.Length - 1);
			}
			else
			{
				// The indent stays raised for child content until the matching end tag.
				write(">");
			}
		}

		[global::com.ms.vjsharp.cor.JavaThrownExceptions("1;java/io/IOException;")]
		public virtual void writeCDATA(string cdata)
		{
			if (cdata == null)
			{
				return;
			}
			write("\n");
			write(indent);
			// The text is escaped as ordinary character data and placed one tab past the current
			// indent.
			write("\t");
			cdata = escape(cdata);
			write(cdata);
		}

		[global::com.ms.vjsharp.cor.JavaThrownExceptions("1;java/io/IOException;")]
		public virtual void writeComments(string comments)
		{
			writeComments(comments, true);
		}

		[global::com.ms.vjsharp.cor.JavaThrownExceptions("1;java/io/IOException;")]
		public virtual void writeComments(string comments, bool nextString)
		{
			if (nextString)
			{
				write("\n");
				write(indent);
			}
			else
			{
				// Without nextString the comment stays on the current line, after four spaces.
				write("    ");
			}
			write("<!--");
			write(comments);
			write("-->");
		}

		private static string escape(string text)
		{
			string result;
			if (text == null)
			{
				result = "";
			}
			else
			{
				// & must be replaced first, or the & in entities added later would be escaped a
				// second time, for example "<" becoming "&amp;lt;".
				text = global::Elrevia.Together.XMIExchange.util.TextUtil.replace(text, "&", "&amp;");
				text = global::Elrevia.Together.XMIExchange.util.TextUtil.replace(text, "<", "&lt;");
				text = global::Elrevia.Together.XMIExchange.util.TextUtil.replace(text, ">", "&gt;");
				text = global::Elrevia.Together.XMIExchange.util.TextUtil.replace(text, "\"", "&quot;");
				// Both quote kinds are escaped, which covers attribute values that writeAttribute
				// wraps in single quotes.
				text = global::Elrevia.Together.XMIExchange.util.TextUtil.replace(text, "'", "&apos;");
				result = text;
			}
			return result;
		}
	}
}
