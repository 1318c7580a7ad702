/*
 * Represents a UML expression with a language and a body and writes it as one self-closing XMI 1.1
 * element whose tag is the expression type. The constructors feed init, which picks the tag and
 * turns a null body or language into an empty string. During import setProperty fills the same two
 * fields and rejects any other attribute.
 */
using java.lang;
using com.ms.vjsharp.lang;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.XMIExchange.util;

namespace Elrevia.Together.XMIExchange.elements
{

	public class XMIExpression : XMIAbstractElement
	{
		public const string EXPRESSION = "Expression";
		public const string ITERATIONEXPRESSION = "IterationExpression";
		public const string OBJECTSETEXPRESSION = "ObjectSetExpression";
		public const string ACTIONEXPRESSION = "ActionExpression";
		public const string ARGLISTSEXPRESSION = "ArgListsExpression";
		public const string BOOLEANEXPRESSION = "BooleanExpression";
		public const string LANGUAGE = "language";
		public const string BODY = "body";

		private string myLanguage ;
		private string myBody ;
		/// <summary>
		/// Read by init, so it must be set before init runs; only the constructor with the bool
		/// parameter enables it.
		/// </summary>
		private bool myQuotes ;

		public XMIExpression(string name)
		{
			myQuotes = false;
			myName = name;
		}

		public XMIExpression(XMLWriter writer, string value) : base(writer)
		{
			myQuotes = false;
			init(null, value, null);
		}

		public XMIExpression(XMLWriter writer, string value, string lang) : base(writer)
		{
			myQuotes = false;
			init(null, value, lang);
		}

		public XMIExpression(XMLWriter writer, string value, string lang, bool quotes) : base(writer)
		{
			this.myQuotes = false;
			this.myQuotes = quotes;
			init(null, value, lang);
		}

		/// <summary>
		/// The type comes first here, unlike the three-string overload whose last string is the
		/// language.
		/// </summary>
		public XMIExpression(XMLWriter writer, string type, string value, string lang) : base(writer)
		{
			myQuotes = false;
			init(type, value, lang);
		}

		public override void writeXMI11Element()
		{
			myWriter.writeStartTag("UML", myName);
			myWriter.writeAttribute("language", myLanguage, true);
			myWriter.writeAttribute("body", myBody);
			myWriter.writeCloseBrasket(true);
		}

		public virtual string getType()
		{
			string result = myName;
			return result;
		}

		public virtual string getLanguage()
		{
			string result = myLanguage;
			return result;
		}

		public virtual string getBody()
		{
			string result = myBody;
			return result;
		}

		public virtual void setLanguage(string lang)
		{
			this.myLanguage = lang;
		}

		public virtual void setBody(string value)
		{
			this.myBody = value;
		}

		public override Entity setProperty(string name, string value)
		{
			// Null or empty names and null values throw before any field changes.
			if (name == null || StringImpl.length(name) == 0 || value == null)
			{
				throw new XMIException("xmi.import.error.cannot.set.property", name);
			}
			if (com.ms.vjsharp.lang.StringImpl.equals("language", name))
			{
				this.myLanguage = value;
			}
			else
			{
				if (com.ms.vjsharp.lang.StringImpl.equals("body", name))
				{
					this.myBody = value;
				}
				else
				{
					// The message names the element as "UML:" plus the tag, for example
					// "UML:BooleanExpression".
					throw new XMIException("xmi.import.error.unsupported.attribute.in", name, new StringBuffer().append("UML").append(":").ToString() + myName);
				}
			}
			Entity result = null;
			return result;
		}

		private void init(string type, string value, string lang)
		{
			// Only these six types are kept; any other string, or null, becomes "Expression", so
			// type "Foo" gives the tag "Expression".
			if (com.ms.vjsharp.lang.StringImpl.equals("IterationExpression", type) || com.ms.vjsharp.lang.StringImpl.equals("BooleanExpression", type) || com.ms.vjsharp.lang.StringImpl.equals("ObjectSetExpression", type) || com.ms.vjsharp.lang.StringImpl.equals("ActionExpression", type) || com.ms.vjsharp.lang.StringImpl.equals("ArgListsExpression", type) || com.ms.vjsharp.lang.StringImpl.equals("Expression", type))
			{
				myName = type;
			}
			else
			{
				myName = "Expression";
			}
			// A null body becomes "" and is never quoted; with myQuotes a body x becomes "x" with
			// the quote characters inside the attribute value.
			if (value == null)
			{
				this.myBody = "";
			}
			else
			{
				this.myBody = value;
				if (this.myQuotes)
				{
					this.myBody = new StringBuffer().append("\"").append(this.myBody).ToString() + "\"";
				}
			}
			// A null language becomes "", so neither field is null after construction.
			if (lang == null)
			{
				this.myLanguage = "";
			}
			else
			{
				this.myLanguage = lang;
			}
		}
	}
}
