/*
 * Carries one UML Parameter through XMI 1.1 export and import. On export, the writer constructors
 * go through initParameter, which fixes the kind and takes an ID. writeXMI11Element then emits the
 * Parameter tag, an optional default-value expression and the type reference. On import, the
 * XMIOperation constructor queues the parameter on its operation during pass 1, and setProperty
 * collects the id, name, kind and type attributes. Later, addParameter or setDataType resolves the
 * type id through XMI11Import.getDatatype and applies it to the owning operation's entity. A
 * return kind sets ReturnTypeName; any other kind goes into the operation's parameter list.
 */
using System;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.XMIExchange.util;
using com.ms.vjsharp.lang;
using java.io;
using java.lang;

namespace Elrevia.Together.XMIExchange.elements
{
	public class XMIParameter : XMIElementImpl
	{
		public const string PARAMETER = "Parameter";
		public const string KIND = "kind";
		public const string KIND_IN = "in";
		public const string KIND_INOUT = "inout";
		public const string KIND_OUT = "out";
		public const string KIND_RETURN = "return";
		public const string PARAMETER_DEFAULTVALUE = "Parameter.defaultValue";
		public const string PARAMETER_TYPE = "Parameter.type";
		private string parameterName;
		private string kind;
		private string defaultValue;
		private string type;
		/// <summary>
		/// Data type id taken from an idref or setTypeID; addParameter falls back to type when this
		/// is null, while setDataType uses it alone.
		/// </summary>
		private string typeID;
		/// <summary>
		/// Gates xmi.idref in setProperty as well as setType and setTypeID; it stays false until
		/// setAllowType(true) is called, so those paths record nothing before then.
		/// </summary>
		private bool allowType;
		/// <summary>
		/// Holds the owning operation's entity, not a separate parameter entity; addParameter and
		/// setDataType re-read it from parent before each use.
		/// </summary>
		private Entity parameter;
		/// <summary>
		/// Set only by the XMIOperation constructor; addParameter and setDataType throw
		/// XMIException when it is null, and getParameterText dereferences it.
		/// </summary>
		private XMIOperation parent;
		private static string TYPE_EMPTY;

		public XMIParameter(XMIOperation xmiOperation) : base()
		{
			allowType = false;
			type = TYPE_EMPTY;
			parent = xmiOperation;
			parameter = ((XMIAbstractElement)xmiOperation).getRwiElement();
			// Only import pass 1 queues the parameter on the operation's firstPassParameters list;
			// construction in any other pass queues nothing.
			if (XMI11Import.getPass() == 1)
				xmiOperation.firstPassParameters.Add(this);
		}

		/// <summary>
		/// With no parent operation, a later addParameter or setDataType call throws XMIException.
		/// </summary>
		public XMIParameter(Entity rwiElement) : base()
		{
			allowType = false;
			type = TYPE_EMPTY;
			parameter = rwiElement;
		}

		/// <summary>
		/// The Entity overloads read the type name from the entity's $name property and hand the
		/// entity to the base; the string overloads hand null; overloads without a kind use inout.
		/// </summary>
		public XMIParameter(XMLWriter writer, string name, Entity type) : base(writer, type)
		{
			initParameter(name, ((PropertyMap)type).getPropertyValue("$name"), "inout", null);
		}

		public XMIParameter(XMLWriter writer, string name, string type) : base(writer, null)
		{
			initParameter(name, type, "inout", null);
		}

		public XMIParameter(XMLWriter writer, string name, Entity type, string kind) : base(writer, type)
		{
			initParameter(name, ((PropertyMap)type).getPropertyValue("$name"), kind, null);
		}

		public XMIParameter(XMLWriter writer, string name, string type, string kind) : base(writer, null)
		{
			initParameter(name, type, kind, null);
		}

		public XMIParameter(XMLWriter writer, string name, Entity type, string kind, string value) : base(writer, type)
		{
			initParameter(name, ((PropertyMap)type).getPropertyValue("$name"), kind, value);
		}

		public XMIParameter(XMLWriter writer, string name, string type, string kind, string value) : base(writer, null)
		{
			initParameter(name, type, kind, value);
		}

		public override void writeXMI11Element()
		{
			base.writeXMI11Element();
			string typeref = null;
			// Registers the data type with the exporter and gets back its reference: the element
			// when myElement is set, otherwise the type name string.
			typeref = ((myElement != null) ? XMI11Export.addDataType(myElement) : XMI11Export.addDataType(type));
			myWriter.writeStartTag("UML", myName);
			myWriter.writeAttribute("xmi.id", myID);
			myWriter.writeAttribute("name", parameterName);
			myWriter.writeAttribute("isSpecification", "false");
			myWriter.writeAttribute("kind", kind);
			// The type reference is written once either way: as a type attribute here, or, when
			// isUnisysExport() is true, as the nested Parameter.type idref below, so the two
			// checks must stay in step.
			if (!XMI11Export.isUnisysExport())
			{
				myWriter.writeAttribute("type", typeref);
			}
			((XMIElementImpl)this).writeStereotype();
			// The start tag is closed before any child elements are written, so every attribute
			// has to be written above this line.
			myWriter.writeCloseBrasket();
			if (defaultValue != null)
			{
				// The default value is only written when setValue or a writer constructor supplied
				// one; it is wrapped in an XMIExpression child.
				myWriter.writeStartTag("UML", "Parameter.defaultValue", true);
				XMIExpression xmiExpr = new XMIExpression(myWriter, defaultValue);
				xmiExpr.writeXMI11Element();
				myWriter.writeEndTag("UML", "Parameter.defaultValue");
			}
			if (XMI11Export.isUnisysExport())
			{
				myWriter.writeStartTag("UML", "Parameter.type", true);
				myWriter.writeStartTag("Foundation.Core.Classifier");
				myWriter.writeAttribute("xmi.idref", typeref);
				myWriter.writeCloseBrasket(true);
				myWriter.writeEndTag("UML", "Parameter.type");
			}
			((Writer)myWriter).write(new Entity2DOM(this).ToString());
			myWriter.writeEndTag("UML", myName);
		}

		/// <summary>
		/// Attribute names it does not match are ignored, and the operation's entity is returned,
		/// not a new one.
		/// </summary>
		public override Entity setProperty(string name, string value)
		{
			if (StringImpl.equals("xmi.id", name))
			{
				myID = value;
			}
			else if (StringImpl.equals("name", name))
			{
				parameterName = value;
			}
			else if (StringImpl.equals("xmi.idref", name) && allowType)
			{
				typeID = value;
			}
			else if (StringImpl.equals("kind", name))
			{
				// The match is exact, so a value such as "IN" or "none" throws XMIException
				// instead of being stored.
				if (StringImpl.equals("in", value) || StringImpl.equals("out", value) || StringImpl.equals("inout", value) || StringImpl.equals("return", value))
				{
					kind = value;
				}
				else
				{
					throw new XMIException("xmi.import.error.incorrect.attribute.value", "kind", value);
				}
			}
			else if (StringImpl.equals("type", name))
			{
				type = value;
			}
			return myElement;
		}

		/// <summary>
		/// Resolves the type and hands the parameter to its operation; it throws when there is no
		/// parent, no operation entity or no kind.
		/// </summary>
		public virtual void addParameter()
		{
			Diagnostic.print("Adding parameter " + parameterName + " " + type);
			if (parent == null)
			{
				throw new XMIException("xmi.import.error.cannot.create.null", "Parameter" + " " + parameterName);
			}
			parameter = ((XMIAbstractElement)parent).getRwiElement();
			if (parameter == null)
			{
				throw new XMIException("xmi.import.error.unknown.in", "UML" + ":" + "Parameter");
			}
			if (kind == null || StringImpl.length(kind) == 0)
			{
				throw new XMIException("xmi.import.error.unknown.in", "UML" + ":" + "Parameter");
			}
			// The type attribute, or the idref of Parameter.type, names a data type by its id.
			typeID = typeID != null ? typeID : type;
			// The id is mapped to a data type name; an unknown id yields null, which is then
			// replaced by TYPE_EMPTY rather than raising an error.
			type = XMI11Import.getDatatype(typeID);
			if (type == null)
			{
				type = TYPE_EMPTY;
			}
			// A return parameter becomes the operation's ReturnTypeName and is never added to the
			// parameter list.
			if (StringImpl.equals("return", kind))
			{
				if (((PropertyMap)parameter).canSetPropertyValue("ReturnTypeName", type))
				{
					((PropertyMap)parameter).setPropertyValue("ReturnTypeName", type);
				}
				else
				{
					// When the return type is refused, the error is suppressed only for operations
					// named like their owner, e.g. "Shape" or "~Shape" inside "Shape"; every other
					// name throws.
					string opName = ((PropertyMap)parameter).getPropertyValue("$name");
					string ownerName = ((PropertyMap)((Element)parameter).getParent()).getPropertyValue("$name");
					if (!StringImpl.equals(opName, ownerName) && !StringImpl.equals(opName, "~" + ownerName))
					{
						throw new XMIException("xmi.import.error.cannot.set.type.return.for", type, ((PropertyMap)parameter).getPropertyValue("$name"));
					}
				}
			}
			else
			{
				// Non-return parameters are passed to the operation by name and resolved type.
				parent.addParameter(parameterName, type);
			}
		}

		/// <summary>
		/// Stores the default value that writeXMI11Element emits as Parameter.defaultValue.
		/// </summary>
		public override void setValue(string value)
		{
			defaultValue = value;
		}

		public virtual void setType(string type)
		{
			if (allowType)
			{
				this.type = type;
			}
		}

		public virtual void setTypeID(string typeID)
		{
			Diagnostic.print(new StringBuffer().append("XMIParameter: Setting type ID ").append(typeID).ToString());
			if (allowType)
			{
				Diagnostic.print("XMIParameter: Type ID set");
				this.typeID = typeID;
			}
		}

		public virtual void setAllowType(bool allow)
		{
			allowType = allow;
		}

		/// <summary>
		/// Works like addParameter, but it uses typeID alone and throws when the type is not found.
		/// For non-return kinds it rewrites the operation's existing Parameters entries instead of
		/// adding one.
		/// </summary>
		public virtual void setDataType()
		{
			Diagnostic.print(new StringBuffer().append("Setting datatype to parameter ").append(parameterName).ToString());
			if (parent == null)
			{
				throw new XMIException("xmi.import.error.unknown.in", "UML" + ":" + "Parameter");
			}
			parameter = ((XMIAbstractElement)parent).getRwiElement();
			if (parameter == null)
			{
				throw new XMIException("xmi.import.error.unknown.in", "UML" + ":" + "Parameter");
			}
			if (kind == null || StringImpl.length(kind) == 0)
			{
				throw new XMIException("xmi.import.error.unknown.in", "UML" + ":" + "Parameter");
			}
			// This enumeration is used only in the non-return branch below.
			PropertyEnumeration properties = ((PropertyMap)parameter).properties("Parameters");
			type = XMI11Import.getDatatype(typeID);
			if (type == null)
			{
				throw new XMIException("xmi.import.error.cannot.find.datatype", typeID);
			}
			Diagnostic.print(new StringBuffer().append("Got Datatype ").append(type).ToString());
			if (StringImpl.equals("return", kind))
			{
				if (((PropertyMap)parameter).canSetPropertyValue("ReturnTypeName", type))
				{
					((PropertyMap)parameter).setPropertyValue("ReturnTypeName", type);
				}
				else
				{
					// Retries with the part after the last ".", so "a.b.Int" is tried as "Int".
					int index = StringImpl.lastIndexOf(type, ".");
					if (index > -1 && ((PropertyMap)parameter).canSetPropertyValue("ReturnTypeName", StringImpl.substring(type, index + 1)))
					{
						((PropertyMap)parameter).setPropertyValue("ReturnTypeName", StringImpl.substring(type, index + 1));
					}
					else
					{
						// When even the shortened name is refused, the same owner-name exception
						// applies as in addParameter.
						string opName = ((PropertyMap)parameter).getPropertyValue("$name");
						string ownerName = ((PropertyMap)((Element)parameter).getParent()).getPropertyValue("$name");
						if (!StringImpl.equals(opName, ownerName) && !StringImpl.equals(opName, "~" + ownerName))
						{
							throw new XMIException("xmi.import.error.cannot.set.type.return.for", type, ((PropertyMap)parameter).getPropertyValue("$name"));
						}
					}
				}
			}
			else
			{
				// Each Parameters value is the text of one declared parameter, and it is matched
				// to this parameter by name.
				while (((Enumeration)properties).hasMoreElements())
				{
					Property pr = properties.next();
					string value = pr.getValue();
					if (value != null)
					{
						if (StringImpl.equals("vbnet", getProjectLanguage()))
						{
							// Keeps the text through "age As " and replaces the rest, so "ByVal
							// age As Integer" with type Long becomes "ByVal age As Long".
							string str = parameterName + " As ";
							int pos = StringImpl.indexOf(value, str);
							if (pos > -1)
							{
								pr.setValue(StringImpl.substring(value, 0, pos + StringImpl.length(str)) + type);
							}
						}
						else
						{
							// Any value ending in " age" is replaced as a whole, so "final int
							// age" with type long becomes "long age" and loses its prefix.
							string str = " " + parameterName;
							if (StringImpl.endsWith(value, str))
							{
								pr.setValue(type + str);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Reads the import project's $language property; setDataType compares it with "vbnet" to
		/// pick the text format.
		/// </summary>
		private string getProjectLanguage()
		{
			string language = null;
			Entity project = InterchangeUtils.getImportData().getProject();
			language = ((PropertyMap)project).getPropertyValue("$language");
			string result = language;
			return result;
		}

		/// <summary>
		/// Any kind other than in, inout, out or return falls back to inout, e.g. "IN" or "none"
		/// become "inout"; the ID comes from XMI11Export.getDiagramElementID.
		/// </summary>
		private void initParameter(string name, string typeStr, string parameterKind, string value)
		{
			myName = "Parameter";
			parameterName = name;
			type = typeStr;
			if (StringImpl.equals("in", parameterKind))
			{
				kind = parameterKind;
			}
			else if (StringImpl.equals("inout", parameterKind))
			{
				kind = parameterKind;
			}
			else if (StringImpl.equals("out", parameterKind))
			{
				kind = parameterKind;
			}
			else if (StringImpl.equals("return", parameterKind))
			{
				kind = parameterKind;
			}
			else
			{
				kind = "inout";
			}
			defaultValue = value;
			myID = XMI11Export.getDiagramElementID(this);
		}

		/// <summary>
		/// The parameter as addParameter gives it to its operation ("int age", "age As Integer"), its type
		/// named by its type id; null for the return or one without a kind.
		/// </summary>
		public virtual string getParameterText()
		{
			if (kind == null || StringImpl.length(kind) == 0 || StringImpl.equals("return", kind))
				return null;
			string dataType = XMI11Import.getDatatype(typeID != null ? typeID : type);
			return parent.paramNameType(parameterName, dataType != null ? dataType : TYPE_EMPTY);
		}

		public virtual XMIOperation getParentOperation()
		{
			XMIOperation result = parent;
			return result;
		}

		/// <summary>
		/// Before addParameter or setDataType this is the raw type attribute; after either, it is
		/// the resolved data type name.
		/// </summary>
		public virtual string getType()
		{
			string result = type;
			return result;
		}

		public virtual string getKind()
		{
			string result = kind;
			return result;
		}
	}
}
