/*
 * Holds one UML tagged value, and converts it between XMI 1.1 output and properties on a model
 * element. initTables must run first, because the export constructor and fixTaggedValue both read
 * the static lookup tables it builds. On export, the constructor maps the property name to its XMI
 * tag, and writeXMI11Element writes it in either the Unisys layout or the default layout. On
 * import, setProperty and setReference collect the tag, value and referenced element ID, and in
 * pass 1 they also register property and event attributes. setTaggedValue then maps the tag back
 * and applies it to the target element through a chain of special-case handlers, ending in a
 * generic property setter.
 */
using System;
using Elrevia.Together.XMIExchange.util;
using Elrevia.Together.OpenAPI3.Model.Elements;
using java.util;
namespace Elrevia.Together.XMIExchange.elements
{
	public class XMITaggedValue : XMIAbstractElement
	{

		public const string TAGGEDVALUE = "TaggedValue";
		public const string TAGGEDVALUE_MODELELEMENT = "TaggedValue.modelElement";
		public const string TAGGEDVALUE_DATAVALUE = "TaggedValue.dataValue";
		public const string TAGGEDVALUE_VALUE = "TaggedValue.value";

		// Mapping tables for the valid tagged values
		static private String[] tagFrom = { "AttributeInitialValue", 
						    "AttributeChangeability", 
						    "AttributeDerived", 
						    "AttributeOrdering", 
						    "AttributeStatic", 
						    "AttributeConst",
						    
						    "AssociationEndNavigability",
						    "AssociationEndOrdering",
						    "AssociationEndQualifier",
						    "AssociationEndRole",
						    "AssociationEndRoleType",
						    
						    "StateChangeEffect",
						    "extended_element_type",
						    "model_author",
						    "model_name",
						    "operation",
						    "operation_token_count",
						    "open_behavior",
						    "time_modified"};

		static private String[] tagTo = { "initialValue", 
						  "changeability", 
						  "isDerived", 
						  "ordering", 
						  "isStatic", 
						  "concurrency",
						    
						  "isNavigable",
						  "ordering",
						  "qualifier",
						  "name",
						  "type",

						  "effect",
						  "stereotype",
						  "author",
						  "project name",
						  "implementation_language",
						  "token count",
						  "details",
						  "last modified"};
		/// <summary>
		/// tagValue maps tagFrom entries to tagTo entries for export, and tagToValue maps them back
		/// for import; both stay null until initTables runs.
		/// </summary>
		static private Hashtable tagValue;
		static private Hashtable tagToValue;

		private String tag;
		private String value;
		private String reference;
		/// <summary>
		/// setReference ignores its argument while this is false, and neither constructor sets it
		/// to true.
		/// </summary>
		private bool allowRef;

		public XMITaggedValue() : base()
		{
			allowRef = false;
		}

		public XMITaggedValue(XMLWriter writer, String idref, String property, String value) : base(writer)
		{
			myID = XMI11Export.getDiagramElementID(this);

			this.reference = idref;
			// A property with no mapping keeps its own name, e.g. "AttributeStatic" becomes
			// "isStatic", but an unlisted "foo" stays "foo".
			this.tag = (String)tagValue.get(property);
			if (this.tag == null)
			{
				this.tag = property;
			}
			this.value = value;
		}

		public override void writeXMI11Element()
		{
			myWriter.writeStartTag("UML", TAGGEDVALUE);
			myWriter.writeAttribute("xmi.id", myID);

			// Unisys exports put tag and value in attributes and nest the model element as an
			// idref; other exports use name and modelElement attributes and put the value in a
			// CDATA dataValue element.
			if (XMI11Export.isUnisysExport())
			{
				myWriter.writeAttribute("tag", tag, true);
				myWriter.writeAttribute("value", value);
			}
			else
			{
				myWriter.writeAttribute("name", tag, true);
				myWriter.writeAttribute("modelElement", reference, true);
			}

			myWriter.writeCloseBrasket();

			if (XMI11Export.isUnisysExport())
			{
				myWriter.writeStartTag("UML", TAGGEDVALUE_MODELELEMENT, true);
				myWriter.writeStartTag("Foundation.Core.ModelElement");
				myWriter.writeAttribute("xmi.idref", reference);
				myWriter.writeCloseBrasket(true);
				myWriter.writeEndTag("UML", TAGGEDVALUE_MODELELEMENT);
			}
			else
			{
				myWriter.writeStartTag("UML", TAGGEDVALUE_DATAVALUE, true);
				myWriter.writeCDATA(value);
				myWriter.writeEndTag("UML", TAGGEDVALUE_DATAVALUE);
			}

			myWriter.writeEndTag("UML", TAGGEDVALUE);
		}

		public override Entity setProperty(String name, String value) //throws XMIException
		{
			Diagnostic.print("XMITaggedValue, setting Attribute " + name + " = '" + value + "'");

			// A missing name, an empty name or a null value throws, while an empty value is
			// allowed; the method always returns null.
			if (name == null || name.Length == 0 || value == null)
			{
				throw new XMIException("xmi.import.error.cannot.set.property", name);
			}

			if (name.Equals("xmi.id") && value.Length != 0)
			{
				this.myID = value;
				Diagnostic.print("Adding tagget Value " + myID);
				XMI11Import.addTaggedValue(myID, this);
			}

			// Unisys files supply the tag as "tag" and other files as "name", so both set the same
			// field.
			if (name.Equals("tag") || name.Equals("name"))
			{
				this.tag = value;
			}
			else if (name.Equals("value"))
			{
				this.value = value;
			}
			else if (name.Equals("modelElement"))
			{
				this.reference = value;
				// This check uses the tag already read, so it registers the attribute only when
				// the tag attribute comes before modelElement; setReference handles the reverse
				// order.
				if ((XMI11Import.getPass() == 1) && ("AttributeIsProperty".Equals(tag)))
				{
					XMI11Import.addProperty(value);
				}
				else if ((XMI11Import.getPass() == 1) && (XMIAttribute.EVENT.Equals(tag)))
				{
					XMI11Import.addEvent(value);
				}
			}

			Entity return_ = null;
			return return_;
		}

		private String fixTaggedValue()
		{
			// Maps the import-side tag back to its tagFrom name. Because "ordering" appears twice
			// in tagTo, the later put wins and "ordering" maps to "AssociationEndOrdering". An
			// unmapped tag is returned unchanged.
			String newTag = (String)tagToValue.get(tag);
			if (newTag == null)
			{
				newTag = tag;
			}

			Diagnostic.print("    new name: " + newTag);
			return newTag;
		}

		private bool orientationValue(Element el, String tagValue)
		{
			bool return_;
			// Only "vertical" is applied, and it is written without a canSetPropertyValue check.
			if (tagValue.Equals("vertical"))
			{
				((PropertyMap)el).setPropertyValue("$orientation", "vertical");
				return_ = true;
			}
			else
			{
				return_ = false;
			}
			return return_;
		}

		/**
		 * Bug in Together. The following properties need to be set to enable qualifiers to look correct.
		 * ((PropertyMap)element).setPropertyValue("uml_qualifier_position", "internal");
		 * ((PropertyMap)element).setPropertyValue("uml_association_name_position", "adjusted");
		 * 
		 * The qualified "direction" is incorrect in together so if we set these properties we will
		 * get the directions right but it will in 90% of the cases make a mess of the association line
		 * and the name.
		 */
		private bool adjustQualifierStyle(Element el, String tagValue)
		{
			// Always returns false, so setTaggedValue moves on to the next handler.
			bool return_ = false;
			return return_;
		}

		private bool returnValueBehavior(Element el, String tagValue)
		{
			bool return_;
			if (tagValue.Equals("ReturnArrow"))
			{
				// This handler and the similar ones below return true even when the property
				// cannot be set, so the tag is used up either way.
				if (((PropertyMap)el).canSetPropertyValue("ReturnArrow", BooleanUtil.toPropertyValue(true)))
				{
					((PropertyMap)el).setPropertyValue("ReturnArrow", BooleanUtil.toPropertyValue(true));
				}
				return_ = true;
			}
			else
			{
				return_ = false;
			}

			return return_;
		}

		private bool delivery(Element el, String tagValue)
		{
			bool return_;
			if (tagValue.Equals("NonatomicDelivery"))
			{
				if (((PropertyMap)el).canSetPropertyValue("NonatomicDelivery", BooleanUtil.toPropertyValue(true)))
				{
					((PropertyMap)el).setPropertyValue("NonatomicDelivery", BooleanUtil.toPropertyValue(true));
				}
				return_ = true;
			}
			else
			{
				return_ = false;
			}
			return return_;
		}

		// Set the entity type of nodes and components (Artifact, device, subsystem, executable etc.)
		private bool isComponent(Element el, String tagValue)
		{
			bool return_;
			// The tag name selects this handler, but the tagged value itself becomes the element's
			// $type.
			if (tagValue.Equals("component_type") || tagValue.Equals("node_type"))
			{
				Diagnostic.print("isComponent " + tagValue + ", " + value);
				if (((PropertyMap)el).canSetPropertyValue("$type", value))
				{
					((PropertyMap)el).setPropertyValue("$type", value);
					Diagnostic.print("Ok");
				}
				return_ = true;
			}
			else
			{
				return_ = false;
			}

			return return_;
		}

		// The presentation types of nodes and components are accepted and ignored.
		private bool isComponentPresentation(Element el, String tagValue)
		{
			bool return_;

			// Accepted and ignored.
			if (tagValue.Equals("instanceForm"))
			{
				return_ = true;
			}
			else
			{
				return_ = false;
			}
			return return_;
		}

		// Read the state of operators in interaction diagrams
		// State lifelines (get this info from tagValue).
		private bool operatorState(Element el, String tagValue)
		{
			bool return_;
			// "created" and "destroyed" are accepted without changing anything. For "Destruction"
			// and "Creation", a false canSetPropertyValue result returns false here, so the
			// generic setter then tries them.
			if (tagValue.Equals("created") || tagValue.Equals("destroyed"))
			{
				return_ = true;
			}
			else if (tagValue.Equals("Destruction") && ((PropertyMap)el).canSetPropertyValue("Destruction", BooleanUtil.toPropertyValue(true)))
			{
				((PropertyMap)el).setPropertyValue("Destruction", BooleanUtil.toPropertyValue(true));
					return_ = true;
			}
			else if (tagValue.Equals("Creation") && ((PropertyMap)el).canSetPropertyValue("Creation", BooleanUtil.toPropertyValue(true)))
			{
				((PropertyMap)el).setPropertyValue("Creation", BooleanUtil.toPropertyValue(true));
				return_ = true;
			}
			else
			{
				return_ = false;
			}
			return return_;

		}

		private bool isNew(Element el, String tagValue)
		{
			bool return_;

			if (tagValue.Equals("New"))
			{
				if (((PropertyMap)el).canSetPropertyValue("New", BooleanUtil.toPropertyValue(true)))
				{
					((PropertyMap)el).setPropertyValue("New", BooleanUtil.toPropertyValue(true));
				}
				return_ = true;
			}
			else
			{
				return_ = false;
			}

			return return_;
		}

		private bool isReactive(Element el, String tagValue)
		{
			bool return_;

			if (tagValue.Equals("$concurrent"))
			{
				if (((PropertyMap)el).canSetPropertyValue("$concurrent", BooleanUtil.toPropertyValue(true)))
				{
					((PropertyMap)el).setPropertyValue("$concurrent", BooleanUtil.toPropertyValue(true));
				}
				return_ = true;
			}
			else
			{
				return_ = false;
			}

			return return_;
		}

		private bool isConcurrency(Element el, String tagValue)
		{
			bool return_;

			if (tagValue.Equals("$multiple_instance"))
			{
				if (((PropertyMap)el).canSetPropertyValue("$multiple_instance", BooleanUtil.toPropertyValue(true)))
				{
					((PropertyMap)el).setPropertyValue("$multiple_instance", BooleanUtil.toPropertyValue(true));
				}
				return_ = true;
			}
			else
			{
				return_ = false;
			}

			return return_;
		}

		private bool setTransient(Element el, String tagValue)
		{
			bool return_ = false;

			if (tagValue.Equals("persistent"))
			{
				// The handler applies only when the value is also "persistent" and the element is
				// not an Object; otherwise it returns false and the generic setter gets the tag.
				if ("persistent".Equals(value) && !"Object".Equals(el.getUniqueName().getMetaclass()))
				{
					if (((PropertyMap)el).canSetPropertyValue("persistent", BooleanUtil.toPropertyValue(true)))
					{
						((PropertyMap)el).setPropertyValue("persistent", BooleanUtil.toPropertyValue(true));
					}
					return_ = true;
				}
			}

			return return_;
		}

		private bool setTextOnly(Element el, String tagValue)
		{
			bool return_;

			if (tagValue.Equals("text_only"))
			{
				if (((PropertyMap)el).canSetPropertyValue("text_only", BooleanUtil.toPropertyValue(true)))
				{
					((PropertyMap)el).setPropertyValue("text_only", BooleanUtil.toPropertyValue(true));
				}
				return_ = true;
			}
			else
			{
				return_ = false;
			}

			return return_;
		}

		private bool isAttribute(Element el, String tagValue)
		{
			bool return_;

			// These tags only mark attributes during pass 1 of the import, so they are consumed
			// here without setting anything.
			if (tagValue.Equals("AttributeIsProperty") || tagValue.Equals(XMIAttribute.EVENT))
			{
				return_ = true;
			}
			else
			{
				return_ = false;
			}

			return return_;
		}

		// Remove Restricted tagged values
		private bool removeTagged(Element rwiElement, String tagValue)
		{
			bool return_;

			// These tags are always dropped. Because "implementation_language" maps back to
			// "operation", it is dropped too.
			if (tagValue.Equals("summary")
			    || tagValue.Equals("text")
		            || tagValue.Equals("sequenceNumber")
		            || tagValue.Equals("processingDuration")
		            || tagValue.Equals("sendingInstant")
		            || tagValue.Equals("operation")
		            || tagValue.Equals("$comment"))
			{
				Diagnostic.print("Blocked tagged value");
				return_ = true;
			}
			else if ((("Operation".Equals(rwiElement.getUniqueName().getMetaclass())) && (tagValue.Equals("@preconditions") || tagValue.Equals("@postconditions"))))
			{
				Diagnostic.print("Blocked tagged value");
				return_ = true;
			}
			else
			{
				return_ = false;
			}

			return return_;
		}

		// Set the javadoc type method tags to true (simple setting bool value)
		private bool setFlaggedValue(Element el, String tagValue)
		{
			bool return_;
			// The tag name itself is the property set to true.
			if (tagValue.Equals("$abstract") || tagValue.Equals("Override"))
			{
				if (((PropertyMap)el).canSetPropertyValue(tagValue, BooleanUtil.toPropertyValue(true)))
				{
					((PropertyMap)el).setPropertyValue(tagValue, BooleanUtil.toPropertyValue(true));
				}
				return_ = true;
			}
			else
			{
				return_ = false;
			}

			return return_;
		}


		// Set the controlflow types in sequence diagrams Wait, Synchronous, Asynchronous, NoWait.
		private bool setControlFlow(Element el, String tagValue)
		{
			bool return_;
			if (tagValue.Equals("controlFlowType"))
			{
				String newValue = null;
				// Each known control flow word becomes a fixed Synchronization code. An unknown
				// word returns false, so the generic setter then tries to set "controlFlowType"
				// with the raw value.
				if ("wait".Equals(value))
				{
					newValue = "3";
				}
				else if ("synchronous".Equals(value))
				{
					newValue = "1";
				}
				else if ("asynchronous".Equals(value))
				{
					newValue = "2";
				}
				else if ("nowait".Equals(value))
				{
					newValue = "4";
				}
				if (newValue != null)
				{
					if (((PropertyMap)el).canSetPropertyValue("Synchronization", newValue))
					{
						((PropertyMap)el).setPropertyValue("Synchronization", newValue);
					}
					return_ = true;
				}
				else
				{
					return_ = false;
				}
			}
			else
			{
				return_ = false;
			}

			return return_;
		}

		// Getting the tagged value and trying to set it on the element.
		// Not all tagged values can be set.
		public virtual void setTaggedValue(Element rwiElement) //throws XMIException
		{
			XMITaggedValue lThis = this;

			Diagnostic.print("Setting tagged value " + tag + " = " + value + " for " + rwiElement);

			// A null element is skipped silently.
			if (rwiElement != null)
			{
				String tagValue = lThis.fixTaggedValue();

				// The handlers are tried in order, and the first one that returns true ends the
				// chain. Their order matters: removeTagged runs first, so a blocked tag never
				// reaches a setter.
				if (tagValue == null)
				{
				}
				else if (lThis.removeTagged(rwiElement, tagValue))
				{
				}
				else if (lThis.isAttribute(rwiElement, tagValue))
				{
				}
				else if (lThis.setControlFlow(rwiElement, tagValue))
				{
				}
				else if (lThis.isNew(rwiElement, tagValue))
				{
				}
				else if (lThis.orientationValue(rwiElement, tagValue))
				{
				}
				else if (lThis.operatorState(rwiElement, tagValue))
				{
				}
				else if (lThis.adjustQualifierStyle(rwiElement, tagValue))
				{
				}
				else if (lThis.returnValueBehavior(rwiElement, tagValue))
				{
				}
				else if (lThis.delivery(rwiElement, tagValue))
				{
				}
				else if (lThis.isComponent(rwiElement, tagValue))
				{
				}
				else if (lThis.isComponentPresentation(rwiElement, tagValue))
				{
				}
				else if (lThis.setTextOnly(rwiElement, tagValue))
				{
				}
				else if (lThis.setFlaggedValue(rwiElement, tagValue))
				{
				}
				else if (lThis.setTransient(rwiElement, tagValue))
				{
				}
				else if (lThis.isReactive(rwiElement, tagValue))
				{
				}
				else if (lThis.isConcurrency(rwiElement, tagValue))
				{
				}
				else
				{
					// Only the type tag has its value converted to a type name; any other tag
					// passes its value through unchanged.
					String typed = XMIPropertySet.TYPE.Equals(tagValue) ? XMIDataType.convertTypeName(value) : value;
					if (((PropertyMap)rwiElement).canSetPropertyValue(tagValue, typed))
					{
						((PropertyMap)rwiElement).setPropertyValue(tagValue, typed);
					}
					else
					{
						// The settings below are a desperate attempt to get things
						// to work approximately as in the source model where possible.

						// If the tagvalue is a Roomchart tag, remove the package name
						if (tag.LastIndexOf(":") > -1)
						{
							int position = tag.LastIndexOf(":");
							tagValue = tag.Substring(position + 1);
						}

						// Spaces and dots become underscores, e.g. "pkg:my.tag name" becomes
						// "my_tag_name". The retry uses the unconverted value.
						tagValue = TextUtil.replace(tagValue, " ", "_");
						tagValue = TextUtil.replace(tagValue, ".", "_");

						if (((PropertyMap)rwiElement).canSetPropertyValue(tagValue, value))
						{
							((PropertyMap)rwiElement).setPropertyValue(tagValue, value);
						}
					}
				}
			}
		}

		public override void setReference(String idref) //throws XMIException
		{
			if (allowRef)
			{
				reference = idref;

				// This happens if the AttributeIsProperty property is between the
				// Attribute and the ModelElement.
				if ((XMI11Import.getPass() == 1) && ("AttributeIsProperty".Equals(tag)))
				{
					XMI11Import.addProperty(idref);
				}
				else if ((XMI11Import.getPass() == 1) && (XMIAttribute.EVENT.Equals(tag)))
				{
					XMI11Import.addEvent(idref);
				}
			}
		}

		public virtual String getReference()
		{
			String return_ = reference;
			return return_;
		}

		public virtual void allowReference(bool allow)
		{
			allowRef = allow;
		}

		public virtual void setTag(String tag)
		{
			this.tag = tag;
		}

		public virtual String getTag()
		{
			String return_ = tag;
			return return_;
		}

		public override void setValue(String value)
		{
			this.value = value;
		}

		public static void initTables() //throws XMIException
		{
			// Calling this again replaces both tables with fresh copies.
			int length = tagFrom.Length;
			if (length != tagTo.Length)
			{
				throw new XMIException("xmi.error.arrays");
			}
			tagValue = new Hashtable();
			tagToValue = new Hashtable();
			for (int i = 0; i < length; i++)
			{
				tagValue.put(tagFrom[i], tagTo[i]);
				tagToValue.put(tagTo[i], tagFrom[i]);
			}
		}
	}
}
