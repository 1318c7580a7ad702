/*
 * Exports one model Entity (myElement) as XMI 1.1 and supplies the attribute values and tagged
 * values that subclasses write. The ...Value methods turn Entity properties into XMI tokens, such
 * as the "Static" property into ownerScope "classifier" or "instance", and return null or "" when
 * no element is attached. The write... methods pass property names to XMI11Export.addTaggedValue
 * or build XMITaggedValue objects, while writeStereotype first rebuilds myStereotype through
 * addStereotype and registers it with XMI11Export. Switches on XMI11Export, such as
 * isUnisysExport, isTCCSpecificExport and isRoseSpecificExport, change which attributes and tagged
 * values appear. The static propertiesToString overloads only format property lists for Diagnostic
 * output.
 */
using System;
using java.lang;
using java.util;
using com.ms.vjsharp.lang;
using Elrevia.Together.OpenAPI3.Model;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.XMIExchange.util;

namespace Elrevia.Together.XMIExchange.elements
{
	/// <summary>
	/// Subclasses choose the element tag through myName and call the write helpers below;
	/// writeCustomProperties and writeWebService are empty hooks they may override.
	/// </summary>
	public abstract class XMIElementImpl : XMIAbstractElement
	{

		/// <summary>
		/// These values match the literal names used in writePersistence, writeTaggedValues and
		/// getRealNameProperty.
		/// </summary>
		public const string PERSISTENT = "persistent";
		public const string COMPONENT_TYPE_TCC = "component_type";
		public const string NODE_TYPE_TCC = "node_type";
		public const string INSTANCE_FORM = "instanceForm";
		public const string REAL_NAME_PROPERTY_FOR_SAP = "@XMIName";

		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design",
		"CA1051:DoNotDeclareVisibleInstanceFields")]
		public XMIStereotype myStereotype ;
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design",
		"CA1051:DoNotDeclareVisibleInstanceFields")]
		public string myOwnerScope ;

		public XMIElementImpl() : base()
		{
		}


		/// <summary>
		/// Sets only the name; no Entity is attached, so the ...Value methods return their
		/// no-element results.
		/// </summary>
		public XMIElementImpl(string name) : base()
		{
			myOwnerScope = null;
			myStereotype = null;
			myName = name;
		}

		/// <summary>
		/// Binds the exported Entity; the methods below read its properties from myElement.
		/// </summary>
		public XMIElementImpl(XMLWriter writer, Entity element) : base(writer)
		{
			myStereotype = null;
			myOwnerScope = null;
			myElement = element;
		}

		/// <summary>
		/// Also keeps the diagram the element is exported for.
		/// </summary>
		public XMIElementImpl(XMLWriter writer, Entity element, XMIDiagram diagram) : base(writer)
		{
			myStereotype = null;
			myOwnerScope = null;
			myElement = element;
			myDiagram = diagram;
		}

		public override string getName()
		{
			string name = myName;
			return name;
		}

		public override void writeXMI11Element()
		{
			if (myElement == null)
			{
				return ;
			}
			string metaclass = myElement.getUniqueName().getMetaclass();
			string text = myElement.getPropertyValue("$name");
		}

		/// <summary>
		/// Maps "Visibility" to a UML token: absent becomes "public", "internal" becomes "package",
		/// "protected internal" becomes "protected", and any other value such as "private" passes
		/// unchanged; without an element the result is the empty string.
		/// </summary>
		public virtual string visibilityValue()
		{
			string text;
			if (myElement == null)
			{
				text = "";
			}
			else
			{
				string propertyValue = myElement.getPropertyValue("Visibility");
				if (propertyValue == null)
				{
					text = "public";
				}
				else
				{
					string test = propertyValue;
					if (com.ms.vjsharp.lang.StringImpl.equals("internal", test))
					{
						test = "package";
					}
					else
					{
						if (com.ms.vjsharp.lang.StringImpl.equals("protected internal", test))
						{
							test = "protected";
						}
					}
					text = test;
				}
			}
			return text;
		}

		/// <summary>
		/// Only the exact string "True" yields "classifier"; any other value, including an absent
		/// property, yields "instance", and null is returned when no element is attached.
		/// </summary>
		public virtual string ownerScopeValue()
		{
			string token;
			if (myElement == null)
			{
				token = null;
			}
			else
			{
				string propertyValue = myElement.getPropertyValue("Static");
				if (com.ms.vjsharp.lang.StringImpl.equals("True", propertyValue))
				{
					token = "classifier";
				}
				else
				{
					token = "instance";
				}
			}
			return token;
		}

		/// <summary>
		/// Always "false" here; subclasses may override.
		/// </summary>
		public virtual string isSpecificationValue()
		{
			string token = "false";
			return token;
		}

		/// <summary>
		/// Exact match on "True" gives "true"; an absent or any other "$abstract" value gives
		/// "false", and no element gives null.
		/// </summary>
		public virtual string isAbstractValue()
		{
			string token;
			if (myElement == null)
			{
				token = null;
			}
			else
			{
				string propertyValue = myElement.getPropertyValue("$abstract");
				if (com.ms.vjsharp.lang.StringImpl.equals("True", propertyValue))
				{
					token = "true";
				}
				else
				{
					token = "false";
				}
			}
			return token;
		}

		/// <summary>
		/// Unlike isAbstractValue, compares "$active" with BooleanUtil.toPropertyValue(true) rather
		/// than a literal; a match gives "true", anything else "false", and no element gives null.
		/// </summary>
		public virtual string isActiveValue()
		{
			string token;
			if (myElement == null)
			{
				token = null;
			}
			else
			{
				bool result = com.ms.vjsharp.lang.StringImpl.equals(BooleanUtil.toPropertyValue(true), myElement.getPropertyValue("$active"));
				if (result)
				{
					token = "true";
				}
				else
				{
					token = "false";
				}
			}
			return token;
		}

		/// <summary>
		/// The value is stored before the null check, so myOwnerScope reflects the request even
		/// with no element. "classifier" sets "Static" to the true property value only when
		/// canSetPropertyValue allows it; "instance" and any other value leave the element
		/// unchanged, so this never clears "Static".
		/// </summary>
		public virtual void setOwnerScope(string value)
		{
			myOwnerScope = value;
			if (myElement == null)
			{
				return ;
			}
			if (com.ms.vjsharp.lang.StringImpl.equals("classifier", value))
			{
				if (myElement.canSetPropertyValue("Static", BooleanUtil.toPropertyValue(true)))
				{
					myElement.setPropertyValue("Static", BooleanUtil.toPropertyValue(true));
				}
			}
			else
			{
				if (com.ms.vjsharp.lang.StringImpl.equals("instance", value))
				{
					return ;
				}
			}
		}

		/// <summary>
		/// Writes an attribute, so it belongs where attributes are written, between writeStartTag
		/// and writeCloseBrasket as in writeOutOfScopeElement. The stereotype is always created and
		/// registered through addStereotype, but the attribute is skipped when isUnisysExport is
		/// true.
		/// </summary>
		public virtual void writeStereotype()
		{
			if (myElement == null)
			{
				return ;
			}
			addStereotype();
			if (!XMI11Export.isUnisysExport() && myStereotype != null)
			{
				myWriter.writeAttribute("stereotype", myStereotype.getId());
			}
		}

		public virtual void addStereotype()
		{
			if (myElement == null)
			{
				return ;
			}
			// Reset first so a repeated call never keeps a stereotype from an earlier call when
			// "@stereotype" is now null or empty.
			myStereotype = null;
			string text = myElement.getPropertyValue("@stereotype");
			if (text != null && StringImpl.length(text) != 0)
			{
				Diagnostic.print(new StringBuffer().append(new StringBuffer().append(new StringBuffer().append("Adding Stereotype, myName = ").append(myName).ToString()).append("; myID ").ToString()).append(myID).ToString());
				// The stereotype gets this element's name and ID, and a new object is passed to
				// XMI11Export.addStereotype on each call.
				myStereotype = new XMIStereotype(myWriter, text, myName, myID);
				XMI11Export.addStereotype(myStereotype);
			}
		}

		/// <summary>
		/// Requires myElement. Writes a UML element whose tag is myName, with the full name from
		/// "$fullName" and visibilityValue, then writes the Entity2DOM rendering of this element as
		/// raw text through the writer's java.io.Writer side before the end tag.
		/// </summary>
		public virtual void writeOutOfScopeElement()
		{
			myWriter.writeStartTag("UML", myName);
			myWriter.writeAttribute("xmi.id", myID);
			myWriter.writeAttribute("name", myElement.getPropertyValue("$fullName"));
			myWriter.writeAttribute("visibility", visibilityValue());
			myWriter.writeCloseBrasket();
			((java.io.Writer)myWriter).write(new Entity2DOM(this).ToString());
			myWriter.writeEndTag("UML", myName);
		}

		/// <summary>
		/// False only when isRoseSpecificExport is true and XMI11Export.isRoseCompatible rejects
		/// myElement; any other export accepts the element. The overload below applies the same
		/// test to a given entity.
		/// </summary>
		public virtual bool isRoseCompatible()
		{
			int result;
			if (XMI11Export.isRoseSpecificExport() && !XMI11Export.isRoseCompatible(myElement))
			{
				result = 0;
			}
			else
			{
				result = 1;
			}
			bool result2 = result != 0;
			return result2;
		}

		public virtual bool isRoseCompatible(Entity rwiElement)
		{
			int result;
			if (XMI11Export.isRoseSpecificExport() && !XMI11Export.isRoseCompatible(rwiElement))
			{
				result = 0;
			}
			else
			{
				result = 1;
			}
			bool result2 = result != 0;
			return result2;
		}

		public virtual void writeDocumentation()
		{
			XMI11Export.addTaggedValue(myElement, myWriter, myID, "$explanation");
		}

		/// <summary>
		/// Requires myElement. A present "persistent" property always produces one tagged value:
		/// "True" gives the value "persistent", "0" or "" keep the empty value from the
		/// constructor, and any other string is copied as is, so "True" yields
		/// persistent=persistent while "0" yields persistent with an empty value.
		/// </summary>
		public virtual void writePersistence()
		{
			string propertyValue = myElement.getPropertyValue("persistent");
			if (propertyValue != null)
			{
				XMITaggedValue xMITaggedValue = new XMITaggedValue(myWriter, myID, "persistent", "");
				if (com.ms.vjsharp.lang.StringImpl.equals("True", propertyValue))
				{
					xMITaggedValue.setValue("persistent");
				}
				else
				{
					if (!com.ms.vjsharp.lang.StringImpl.equals("0", propertyValue) && !com.ms.vjsharp.lang.StringImpl.equals("", propertyValue))
					{
						xMITaggedValue.setValue(propertyValue);
					}
				}
				XMI11Export.addTaggedValue(xMITaggedValue);
			}
			// With isTCCSpecificExport, a "True" value on an element whose metaclass is not
			// "Object" adds a second "persistent" tagged value with an empty value.
			if (XMI11Export.isTCCSpecificExport() && !com.ms.vjsharp.lang.StringImpl.equals("Object", myElement.getUniqueName().getMetaclass()) && com.ms.vjsharp.lang.StringImpl.equals("True", propertyValue))
			{
				XMITaggedValue value = new XMITaggedValue(myWriter, myID, "persistent", "");
				XMI11Export.addTaggedValue(value);
			}
		}

		public virtual void writeAlias()
		{
			XMI11Export.addTaggedValue(myElement, myWriter, myID, "Alias");
		}

		public virtual void writeVolatile()
		{
			// Checks hasProperty first, so "$volatile" is passed to addTaggedValue only when the
			// element defines it.
			if (myElement.hasProperty("$volatile"))
			{
				XMI11Export.addTaggedValue(myElement, myWriter, myID, "$volatile");
			}
		}

		public virtual void writeWebService()
		{
		}

		public virtual void writeTaggedValues()
		{
			if (myElement == null)
			{
				return ;
			}
			// Each named property is handed to XMI11Export.addTaggedValue in this fixed order,
			// which is the order the export receives them.
			XMI11Export.addTaggedValue(myElement, myWriter, myID, "@author");
			XMI11Export.addTaggedValue(myElement, myWriter, myID, "@number");
			XMI11Export.addTaggedValue(myElement, myWriter, myID, "@description");
			XMI11Export.addTaggedValue(myElement, myWriter, myID, "$description");
			XMI11Export.addTaggedValue(myElement, myWriter, myID, "@document");
			XMI11Export.addTaggedValue(myElement, myWriter, myID, "@priority");
			XMI11Export.addTaggedValue(myElement, myWriter, myID, "@difficulty");
			XMI11Export.addTaggedValue(myElement, myWriter, myID, "@testcase");
			XMI11Export.addTaggedValue(myElement, myWriter, myID, "TypeName");
			XMI11Export.addTaggedValue(myElement, myWriter, myID, "$constraint");
			XMI11Export.addTaggedValue(myElement, myWriter, myID, "$send_time");
			XMI11Export.addTaggedValue(myElement, myWriter, myID, "$receive_time");
			XMI11Export.addTaggedValue(myElement, myWriter, myID, "@clientRole");
			XMI11Export.addTaggedValue(myElement, myWriter, myID, "@supplierRole");
			XMI11Export.addTaggedValue(myElement, myWriter, myID, "$condition");
			XMI11Export.addTaggedValue(myElement, myWriter, myID, "@url");
			XMI11Export.addTaggedValue(myElement, myWriter, myID, "$alternate_flow");
			XMI11Export.addTaggedValue(myElement, myWriter, myID, "$explanation");
			XMI11Export.addTaggedValue(myElement, myWriter, myID, "$normal_flow");
			XMI11Export.addTaggedValue(myElement, myWriter, myID, "@postconditions");
			XMI11Export.addTaggedValue(myElement, myWriter, myID, "@preconditions");
			XMI11Export.addTaggedValue(myElement, myWriter, myID, "$rank");
			XMI11Export.addTaggedValue(myElement, myWriter, myID, "@deprecated");
			XMI11Export.addTaggedValue(myElement, myWriter, myID, "@see");
			XMI11Export.addTaggedValue(myElement, myWriter, myID, "Since");
			XMI11Export.addTaggedValue(myElement, myWriter, myID, "Version");
			XMI11Export.addTaggedValue(myElement, myWriter, myID, "@associates");
			XMI11Export.addTaggedValue(myElement, myWriter, myID, "$state");
			XMI11Export.addTaggedValue(myElement, myWriter, myID, "@clientQualifier");
			XMI11Export.addTaggedValue(myElement, myWriter, myID, "@supplierQualifier");
			XMI11Export.addTaggedValue(myElement, myWriter, myID, "@associationAsClass");
			XMI11Export.addTaggedValue(myElement, myWriter, myID, "@labelDirection");
			// These two flags become a literal "true" tagged value only when they equal
			// BooleanUtil.toPropertyValue(true); otherwise nothing is added for them.
			if (com.ms.vjsharp.lang.StringImpl.equals(BooleanUtil.toPropertyValue(true), myElement.getPropertyValue("$multiple_instance")))
			{
				XMI11Export.addTaggedValue(new XMITaggedValue(myWriter, myID, "$multiple_instance", "true"));
			}
			if (com.ms.vjsharp.lang.StringImpl.equals(BooleanUtil.toPropertyValue(true), myElement.getPropertyValue("$concurrent")))
			{
				XMI11Export.addTaggedValue(new XMITaggedValue(myWriter, myID, "$concurrent", "true"));
			}
			XMI11Export.addTaggedValue(myElement, myWriter, myID, "@syncCondition");
			// The "$type" property becomes "component_type" for Component elements and "node_type"
			// for Node elements, and isTCCSpecificExport also adds an empty "instanceForm" for
			// components; other metaclasses get neither.
			string metaclass = myElement.getUniqueName().getMetaclass();
			string propertyValue = myElement.getPropertyValue("$type");
			if (com.ms.vjsharp.lang.StringImpl.equals("Component", metaclass))
			{
				XMITaggedValue xMITaggedValue = new XMITaggedValue(myWriter, myID, "component_type", propertyValue);
				XMI11Export.addTaggedValue(xMITaggedValue);
				if (XMI11Export.isTCCSpecificExport())
				{
					xMITaggedValue = new XMITaggedValue(myWriter, myID, "instanceForm", "");
					XMI11Export.addTaggedValue(xMITaggedValue);
				}
			}
			else
			{
				if (com.ms.vjsharp.lang.StringImpl.equals("Node", metaclass))
				{
					XMITaggedValue value = new XMITaggedValue(myWriter, myID, "node_type", propertyValue);
					XMI11Export.addTaggedValue(value);
				}
			}
			// Called last, so subclass properties follow the standard tagged values.
			writeCustomProperties();
		}

		/// <summary>
		/// Dispatches on the runtime type: an Entity is formatted directly, and a Reference is
		/// formatted and then followed by its entity's properties or by "Entity absent". A null
		/// argument fails both is tests and yields "not Entity, not Reference".
		/// </summary>
		public static string propertiesToString(PropertyMap rwiElement)
		{
			string text;
			if (rwiElement is Entity)
			{
				text = propertiesToString((Entity)rwiElement);
			}
			else
			{
				if (rwiElement is Reference)
				{
					Reference reference = (Reference)rwiElement;
					text = propertiesToString(reference);
					Entity entity = reference.getEntity();
					if (entity != null)
					{
						text = new StringBuffer().append(text).append(new StringBuffer().append("\n").append(propertiesToString(entity)).ToString()).ToString();
					}
					else
					{
						text = new StringBuffer().append(text).append("\n Entity absent").ToString();
					}
				}
				else
				{
					text = "not Entity, not Reference";
				}
			}
			return text;
		}

		/// <summary>
		/// Output is the prefix followed by one line per property made of a newline, a tab, the
		/// name, a tab and the value, so a property Name with value A appends "\n\tName\tA"; null
		/// gives "Reference Properties: Element NULL".
		/// </summary>
		public static string propertiesToString(Reference rwiElement)
		{
			StringBuffer stringBuilder = new StringBuffer("Reference Properties: ");
			string text;
			if (rwiElement == null)
			{
				text = stringBuilder.append("Element NULL").ToString();
			}
			else
			{
				PropertyEnumeration propertyEnumeration = rwiElement.properties();
				while (propertyEnumeration.hasMoreElements())
				{
					Property property = propertyEnumeration.next();
					stringBuilder.append(new StringBuffer().append(new StringBuffer().append("\n\t").append(property.getName()).ToString()).append("\t").ToString()).append(property.getValue());
				}
				text = stringBuilder.ToString();
			}
			return text;
		}

		/// <summary>
		/// Same format as the Reference overload, with the prefix "Element Properties: ".
		/// </summary>
		public static string propertiesToString(Entity rwiElement)
		{
			StringBuffer stringBuilder = new StringBuffer("Element Properties: ");
			string text;
			if (rwiElement == null)
			{
				text = stringBuilder.append("Element NULL").ToString();
			}
			else
			{
				PropertyEnumeration propertyEnumeration = rwiElement.properties();
				while (propertyEnumeration.hasMoreElements())
				{
					Property property = propertyEnumeration.next();
					stringBuilder.append(new StringBuffer().append(new StringBuffer().append("\n\t").append(property.getName()).ToString()).append("\t").ToString()).append(property.getValue());
				}
				text = stringBuilder.ToString();
			}
			return text;
		}

		public static void showProperties(Entity rwiElement)
		{
			Diagnostic.print(propertiesToString(rwiElement));
		}

		public virtual string getRealNameProperty()
		{
			string propertyValue = null;
			if (com.ms.vjsharp.lang.StringImpl.equals("Attribute", myElement.getUniqueName().getMetaclass()) && myElement.hasProperty("@XMIName"))
			{
				propertyValue = myElement.getPropertyValue("@XMIName");
			}
			string result = propertyValue;
			return result;
		}

		public virtual void writeCustomProperties()
		{
		}
	}
}
