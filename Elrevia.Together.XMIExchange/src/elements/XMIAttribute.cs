using Elrevia.Together.OpenAPI3.Model.Elements;
using System;
using Elrevia.Together.XMIExchange.util;

namespace Elrevia.Together.XMIExchange.elements
{
	public class XMIAttribute : XMIElementImpl
	{
		/**
		 *	The string constant representing name of the attribute item.
		 */
		public const System.String ATTRIBUTE = "Attribute";

		/**
		 *	The string constant representing initial value of the attribute Item item.
		 */
		public const System.String ATTRIBUTE_INITIALVALUE = "Attribute.initialValue";

		/**
		 *	The string constant representing an attribute item which is actually a property.
		 */
		public const System.String PROPERTY = "AttributeIsProperty";

		/**
		 *	The string constant representing an attribute item which is actually an event.
		 */
		public const System.String EVENT = "AttributeIsEvent";

		private bool allowType;
		private bool allowValue;

		/// <summary>
		/// Constructor for XMIAttribute
		/// </summary>
		public XMIAttribute()
		{
			// Both flags start false, so type idrefs and body values are ignored until the
			// matching setter enables them.
			allowValue = false;
			allowType = false;
		}

		/// <summary>
		/// Constructor for XMIAttribute with parameters
		/// </summary>
		/// <param name="writer">the XML writer for output</param>
		/// <param name="element">the entity object which would be saved to output file</param>
		public XMIAttribute(XMLWriter writer, Entity element)
												:base(writer, element)
		{
			// The name and ID are set before the write calls below, which may rely on them being
			// in place.
			myName = ATTRIBUTE;
			myID = XMI11Export.getElementID(myElement);

			writeDocumentation();
			writePersistence();
			writeAlias();
			writeVolatile();
			writeTaggedValues();
			writeAdditionalProperties();
		}

		/**
			*	Writes the XMI 1.1 element to the output stream.
			*/
		public override void writeXMI11Element()
		{
			base.writeXMI11Element();

			// Returning here writes no Attribute element at all, although the base element has
			// already been written above.
			if (!isRoseCompatible()) return;

			myWriter.writeStartTag(XMIHeader.UML, myName);
			myWriter.writeAttribute(XMIHeader.XMI_ID, myID);

			String name = ((PropertyMap) myElement).getPropertyValue("$name");
			String realName = this.getRealNameProperty();
			if (realName != null)
				name = realName;
			myWriter.writeAttribute(XMIHeader.NAME, name, true);

			myWriter.writeAttribute(XMIHeader.VISIBILITY, this.visibilityValue());
			myWriter.writeAttribute(XMIHeader.IS_SPECIFICATION, this.isSpecificationValue());
			myWriter.writeAttribute(XMIHeader.CHANGEABILITY, this.changeabilityValue(), true);
			myWriter.writeAttribute(XMIHeader.OWNER_SCOPE, this.ownerScopeValue());

			writeStereotype();
			myWriter.writeCloseBrasket();

			//Multiplicity
			myWriter.writeStartTag(XMIHeader.UML, XMIHeader.MULTIPLICITY, true);
			// Multiplicity is always written as "1"; the element's own multiplicity is not read.
			XMIElement multiplicity = new XMIMultiplicity(myWriter, "1");
			multiplicity.writeXMI11Element();
			myWriter.writeEndTag(XMIHeader.UML, XMIHeader.MULTIPLICITY);

			//InitialValue
			String initialValue = ((PropertyMap) myElement).getPropertyValue("InitialValue");
			String language = ((PropertyMap) myElement).getPropertyValue("$language");
			String typeName = ((PropertyMap) myElement).getPropertyValue("TypeName");
			String typeReferencedElementID = ((PropertyMap) myElement).getPropertyValue("$typeReferencedElement");

			XMIElement expression;
			if (initialValue != null && initialValue.Length != 0)
			{
				myWriter.writeStartTag(XMIHeader.UML, ATTRIBUTE_INITIALVALUE, true);
				expression = new XMIExpression(myWriter, initialValue, language);

				// A vbnet initial value for a System.DateTime attribute is written with the extra
				// true flag; every other combination uses the plain expression.
				if ("vbnet".Equals(language) && "System.DateTime".Equals(typeName))
				{
					expression = new XMIExpression(myWriter, initialValue, language, true);
				}
				else
				{
					expression = new XMIExpression(myWriter, initialValue, language);
				}
				expression.writeXMI11Element();
				myWriter.writeEndTag(XMIHeader.UML, ATTRIBUTE_INITIALVALUE);
			}
			//Datatype
			myWriter.writeStartTag(XMIHeader.UML, "StructuralFeature.type", true);
			Elrevia.Together.OpenAPI3.Model.Elements.Model exportModel = InterchangeUtils.getExportData().getModel();
			Entity typeIdentifier = null;

			String datatypeID;
			// typeIdentifier is never assigned before this test, so the datatype is always
			// registered by its TypeName string.
			if (typeIdentifier != null)
			{
				datatypeID = XMI11Export.addDataType(typeIdentifier);
			}
			else
			{
				datatypeID = XMI11Export.addDataType(typeName);
			}

			// A Unisys export refers to the datatype through a single Foundation.Core classifier
			// reference. Other exports nest the DataType reference inside Classifier and
			// Namespace.ownedElement.
			if (XMI11Export.isUnisysExport())
			{
				myWriter.writeStartTag(XMIHeader.FOUNDATION + ".Core." + XMIHeader.CLASSIFIER);
				myWriter.writeAttribute(XMIHeader.XMI_IDREF, datatypeID);
				myWriter.writeCloseBrasket(true);
			}
			else
			{
				myWriter.writeStartTag(XMIHeader.UML, XMIHeader.CLASSIFIER, true);
				myWriter.writeStartTag(XMIHeader.UML, XMIHeader.NAMESPACE_OWNEDELEMENT, true);
				myWriter.writeStartTag(XMIHeader.UML, XMIHeader.DATATYPE);
				myWriter.writeAttribute(XMIHeader.XMI_IDREF, datatypeID);
				myWriter.writeCloseBrasket(true);
				myWriter.writeEndTag(XMIHeader.UML, XMIHeader.NAMESPACE_OWNEDELEMENT);
				myWriter.writeEndTag(XMIHeader.UML, XMIHeader.CLASSIFIER);
			}
			// The closing tag written here is expected to match the "StructuralFeature.type" tag
			// opened above; both branches leave only that tag open at this point.
			myWriter.writeEndTag(XMIHeader.UML, XMIHeader.STRUCTURAL_FEATURETYPE);

			myWriter.write(new Entity2DOM(this).ToString());
			myWriter.writeEndTag(XMIHeader.UML, myName);
		}

		/// <summary>
		/// Creates a corresponding rwi element of the instance
		/// </summary>
		/// <param name="parent">corresponding element of the parent of the XMI element</param>
		/// <returns>corresponding rwi element of the instance</returns>
		/// <exception cref="Elrevia.Together.XMIExchange.util.XMIException">if the XMIException occurs</exception>
		public override Entity createRwiElement(Entity parent)
		{
			if (parent == null)
			{
				throw new XMIException("xmi.import.error.cannot.create", ATTRIBUTE);
			}

			Entity parentElement = parent;
			String pUin = parentElement.getUniqueName().getMetaclass();
			String pName = parentElement.getPropertyValue("$name");
			String createType = ATTRIBUTE;
			// An ID the importer has marked as a property creates a "Property" child in place of
			// an "Attribute".
			if (XMI11Import.isProperty(myID))
			{
				Diagnostic.print("Attribute is PROPERTY");
				createType = "Property";
			}
			// An attribute marked as an event is made an event, in a class as in an interface.
			if (XMI11Import.isEvent(myID))
				createType = "Event";
			// The parent is cast to Container without a type check, so a parent that is not a
			// Container throws an invalid cast and not XMIException.
			if (((Container) parentElement).canCreateChildEntity(createType, null))
			{
				myElement = ((Container) parentElement).createChildEntity(createType, null);
			}
			else
			{
				throw new XMIException("xmi.import.error.cannot.create.in", ATTRIBUTE, pUin, pName);
			}

			// A null result from createChildEntity is only logged, and null is returned to the
			// caller.
			if (myElement != null)
			{
				Diagnostic.print(myElement.getUniqueName().getMetaclass() + " '" + ((PropertyMap) myElement).getPropertyValue("$name") + "' created successfully");
			}
			else
			{
				Diagnostic.print("Failed to create RwiElement");
			}

			return myElement;
		}

		/// <summary>
		/// Sets the property value for a particular element
		/// </summary>
		/// <param name="name">name of the property to be set</param>
		/// <param name="value">value of the property</param>
		/// <returns>the RWI element with the property set</returns>
		/// <exception cref="Elrevia.Together.XMIExchange.util.XMIException">if the XMIException occurs</exception>
		public override Entity setProperty(System.String name, System.String value)
		{
			base.setProperty(name, value);

			if ("visibility".Equals(name))
			{
				XMIAbstractElement.setVisibility(myElement, value);
			}
			else if ("changeability".Equals(name) && "frozen".Equals(value))
			{
				// The Const flag is set only for a frozen changeability; "changeable" leaves the
				// flag as it is.
				if (((PropertyMap) myElement).canSetPropertyValue("Const", BooleanUtil.toPropertyValue(true)))
				{
					((PropertyMap) myElement).setPropertyValue("Const", BooleanUtil.toPropertyValue(true));
					String debugValue = ((PropertyMap) myElement).getPropertyValue("Const");
					Diagnostic.print("Set const modifier for " + myElement.getUniqueName().getUin() + ": "
						+ "Const" + " = " + BooleanUtil.toPropertyValue(true) + " -> " + debugValue);
				}
				else
				{
					// The error names "$final" although the property that could not be set is
					// "Const".
					throw new XMIException("xmi.import.error.cannot.set.property", "$final");
				}
			}
			else if ("xmi.idref".Equals(name) && allowType == true)
			{
				XMI11Import.addAttributeType(myElement, value);
			}
			else if ("type".Equals(name)) //For RSA
			{
				XMI11Import.addAttributeType(myElement, value);
			}

			// This check runs apart from the chain above, so a "body" value is looked at whatever
			// the earlier branches did.
			if ("body".Equals(name) && allowValue == true)
			{
				Diagnostic.print("Set initial value to: \"" + value + "\"");
				// An empty or null body leaves InitialValue unchanged rather than clearing it.
				if (value != null && value.Length != 0)
				{
					if (((PropertyMap) myElement).canSetPropertyValue("InitialValue", value))
					{
						((PropertyMap) myElement).setPropertyValue("InitialValue", value);
					}
					else
					{
						throw new XMIException("xmi.import.error.cannot.set.property2", "InitialValue", value);
					}
				}
			}
			else if ("ownerScope".Equals(name))
			{
				setOwnerScope(value);
			}
			else if ("stereotype".Equals(name))
			{
				XMI11Import.addStereotypeSeeks(myID, value);
			}
			return myElement;
		}

		/// <summary>
		/// Setting the allow of type property
		/// </summary>
		/// <param name="allow">true to allow setting type property, false to deny. Default the allow value is false</param>
		public virtual void setAllowType(bool allow)
		{
			allowType = allow;
		}

		/// <summary>
		/// Setting the allow of value property
		/// </summary>
		/// <param name="allow">true to allow setting type property, false to deny. Default the allow value is false</param>
		public virtual void setAllowValue(bool allow)
		{
			allowValue = allow;
		}

		public virtual String changeabilityValue()
		{
			/*
			True - fronzen
			False - changeable
			*/
			String changeability;
			// Either "$final" or "Const" being true makes the attribute frozen, while import sets
			// only "Const" on a frozen value.
			if (BooleanUtil.toPropertyValue(true).Equals(((PropertyMap) myElement).getPropertyValue("$final")) ||
				BooleanUtil.toPropertyValue(true).Equals(((PropertyMap) myElement).getPropertyValue("Const")))
				changeability = "frozen";
			else
				changeability = "changeable";

			return changeability;
		}

		/// <summary>
		/// Checks if the element is compatible with Rational Rose.
		/// </summary>
		/// <returns>true if the element should be imported by Rational Rose, otherwise returns false</returns>
		public override bool isRoseCompatible()
		{
			// Only a Rose-specific export filters anything. Otherwise every attribute is
			// compatible, including one owned by an interface.
			if (!XMI11Export.isRoseSpecificExport())
				return true;

			Entity parent = myElement.getParent();
			// An attribute whose parent has the "$interface" property is recorded as incompatible
			// against that parent and skipped.
			if (parent != null && parent.hasProperty("$interface"))
			{
				XMI11Export.addIncompatibleElement(myElement, parent);
				return false;
			}
			else
				return true;
		}

		public virtual void writeAdditionalProperties()
		{
			if (myElement == null)
				return;
			// These tagged values are added only when the stored value equals the boolean true
			// form; a missing or false value adds nothing.
			if (BooleanUtil.toPropertyValue(true).Equals(((PropertyMap) myElement).getPropertyValue("New")))
				XMI11Export.addTaggedValue(new XMITaggedValue(myWriter, myID, "New", "true"));
			if (BooleanUtil.toPropertyValue(true).Equals(((PropertyMap) myElement).getPropertyValue("ReadOnlyModifier")))
				XMI11Export.addTaggedValue(myElement, myWriter, myID, "ReadOnlyModifier");
		}
	}
}
