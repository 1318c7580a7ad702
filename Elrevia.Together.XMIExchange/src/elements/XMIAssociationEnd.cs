using System;
using Elrevia.Together.XMIExchange.util;
using Elrevia.Together.OpenAPI3.Model.Elements;
namespace Elrevia.Together.XMIExchange.elements
{
	/// <summary>
	/// Exports one end of a diagram link as a UML AssociationEnd and, on import, collects its
	/// attributes; the end is chosen by the string "supplier" or "client".
	/// </summary>
	public class XMIAssociationEnd:XMIElementImpl
	{
		public const System.String ASSOCIATIONEND = "AssociationEnd";
		public const System.String ASSOCIATIONEND_MULTIPLICITY = "AssociationEnd.multiplicity";
		public const System.String ASSOCIATIONEND_QUALIFIER = "AssociationEnd.qualifier";
		public const System.String ASSOCIATIONEND_TYPE = "AssociationEnd.type";
		public const System.String ASSOCIATIONEND_PARTICIPANT = "AssociationEnd.participant";
		/// <summary> 
		/// role of final point
		/// </summary>
		private System.String end;
		/// <summary> 
		/// reference to associated model element
		/// </summary>
		private System.String idref;
		/// <summary> 
		/// specification flag
		/// </summary>
		private bool specification = false;
		/// <summary> 
		/// navigable flag
		/// </summary>
		private bool navigable = false;
		/// <summary> 
		/// ordering 
		/// </summary>
		private System.String ordering;
		/// <summary> 
		/// aggregation 
		/// </summary>
		private System.String aggregation;
		/// <summary> 
		/// target scope
		/// </summary>
		private System.String targetScope;
		/// <summary> 
		/// changeability
		/// </summary>
		private System.String changeability;
		/// <summary> 
		/// role name
		/// </summary>
		private System.String role;
		/// <summary> 
		/// Allow to create reference
		/// </summary>
		private bool allowReference = false;
		/// <summary> 
		/// id of the parent element
		/// </summary>
		private System.String idParent;
		/// <summary> 
		/// id of the qualifier attribute
		/// </summary>
		private System.String attrID;
		/// <summary> 
		/// Root association
		/// </summary>
		private XMIAssociation assoc;
		/// <summary> 
		/// Create association end for one end of the link.
		/// </summary>
		/// <param name="writer">
		/// @param writer XMLWriter
		/// </param>
		/// <param name="link">
		/// @param link
		/// </param>
		/// <param name="diagram">
		/// @param diagram XMIDiagram 
		/// </param>
		/// <param name="end">
		/// @param  end
		/// </param>
		/// <param name="idParent">
		/// @param idParent
		/// </param>
		/// <param name="attrID">
		/// @param attrID
		/// </param>
		public XMIAssociationEnd(XMLWriter writer, Entity link, XMIDiagram diagram, System.String end, System.String idParent, System.String attrID):base(writer, link, diagram)
		{
			// Only "supplier" and "client" produce output; any other value makes writeXMI11Element
			// return before writing anything.
			this.end = end;
			// Passed to the tagged-value writer when the end's cardinality is invalid.
			this.idParent = idParent;
			// When null, no AssociationEnd.qualifier element is written.
			this.attrID = attrID;
		}
		
		/// <summary> 
		/// Create element in root element.
		/// </summary>
		/// <param name="xmiAssociation">
		/// @param xmiAssociation xmiAssociation
		/// </param>
		/// <exception cref="XMIException">
		/// @exception XMIException
		/// </exception>
		public XMIAssociationEnd(XMIAssociation xmiAssociation)
		{
			// Registers this end with the association before the fields are set, so the
			// association holds the object while it is still being filled in.
			xmiAssociation.setAssociationEnd(this);
			// References are refused until setAllowReference(true) is called, so setReference is
			// ignored until then.
			allowReference = false;
			assoc = xmiAssociation;
			navigable = false;
		}
		/// <summary>
		/// Write association end in XMI 1.1 format.
		/// </summary>
		/// <exception cref="Exception">
		/// @throws Exception
		/// </exception>
		public override void  writeXMI11Element()
		{
			base.writeXMI11Element();
			Link link = (Link)myElement;
			Entity otherEnd = null;
			System.String cardinality;
			System.String cardinalityKey;
			// Reset on every call so a second write never inherits aggregation or navigability
			// left by an earlier write or by import.
			aggregation = "none";
			navigable = false;
			// A supplier end is navigable only when "@directed" is exactly "True"; a null or other
			// value leaves it false.
			if ("supplier".Equals(end))
			{
                String propValue = ((PropertyMap)myElement).getPropertyValue("@directed");
				if (propValue != null)
				{
					if ("True".Equals(propValue))
					{
						navigable = true;
					}
				}
			}
			else if ("client".Equals(end))
			{
                // A client end is navigable only when "@backDirected" holds "directed".
                if (((PropertyMap)myElement).hasPropertyValue("@backDirected", "directed"))
				{
					navigable = true;
				}
			}
			if ("supplier".Equals(end))
			{
				// The supplier end names the link destination and the client end names the link
				// source.
				otherEnd = ((Entity) link.Destination);
                String metaclass = ((Element)otherEnd).getUniqueName().getMetaclass();
				// When a link attaches to an attribute, the participant becomes the attribute's
				// owning element rather than the attribute itself.
				if ("Attribute".Equals(metaclass))
				{
					otherEnd = ((Element)otherEnd).getParent();
				}
                cardinalityKey = "@supplierCardinality";
                cardinality = ((PropertyMap)myElement).getPropertyValue(cardinalityKey);
                
                this.role = ((PropertyMap) myElement).getPropertyValue("@supplierRole");
			}
            else if ("client".Equals(end))
            {
                otherEnd = ((Entity)link.Source);
                String metaclass = ((Element)otherEnd).getUniqueName().getMetaclass();
                if ("Attribute".Equals(metaclass))
                {
                    otherEnd = ((Element)otherEnd).getParent();
                }
                cardinalityKey = "@clientCardinality";
                cardinality = ((PropertyMap)myElement).getPropertyValue(cardinalityKey);
                // Aggregation is written only on the client end; the supplier end always stays
                // "none".
                metaclass = ((Element)myElement).getUniqueName().getMetaclass();
                if ("Aggregates Link".Equals(metaclass))
                {
                    aggregation = "aggregate";
                }
                System.String model = ((PropertyMap)myElement).getPropertyValue("@link");
                if ("aggregation".Equals(model))
                {
                    aggregation = "aggregate";
                }
                // Checked after "aggregation", so if "@link" is "aggregationByValue" the end is
                // written as "composite".
                if ("aggregationByValue".Equals(model))
                {
                    aggregation = "composite";
                }
                this.role = ((PropertyMap)myElement).getPropertyValue("@clientRole");
            }
            else
            {
                // An unknown end writes nothing, not even the start tag.
                return;
            }
            // The end's xmi.id is derived from the other end's element, so each end of one link
            // gets a different id.
            System.String elID = XMI11Export.getModelID(new XMIDiagramElement(myWriter, otherEnd, null, null));
            myWriter.writeStartTag("UML", XMIAssociationEnd.ASSOCIATIONEND);
			myWriter.writeAttribute("xmi.id", elID);
			myWriter.writeAttribute("name", this.role, true);
			myWriter.writeAttribute("visibility", "public");
			myWriter.writeAttribute("isSpecification", "false");
            myWriter.writeAttribute("isNavigable", (navigable ? "true" : "false"), true);
			myWriter.writeAttribute("ordering", "unordered");
			myWriter.writeAttribute("aggregation", this.aggregation);
			myWriter.writeAttribute("targetScope", "instance", true);
			myWriter.writeAttribute("changeability", "changeable");
            writeStereotype();
            // The qualifier and multiplicity are children, so the start tag is closed before they
            // are written.
            myWriter.writeCloseBrasket();
            if (attrID != null)
            {
                myWriter.writeStartTag("UML", XMIAssociationEnd.ASSOCIATIONEND_QUALIFIER);
                myWriter.writeCloseBrasket();
                myWriter.writeStartTag("UML", "Attribute");
                myWriter.writeAttribute("xmi.idref", attrID);
                myWriter.writeCloseBrasket(true);
                myWriter.writeEndTag("UML", XMIAssociationEnd.ASSOCIATIONEND_QUALIFIER);
            }
            // Check cardinality and write error tag value if the cardinality is not valid
            if (!XMIMultiplicity.isValidCardinality(cardinality))
            {
                // An invalid cardinality is still written below; the raw value is also kept as a
                // tagged value under its property key, for example "@clientCardinality".
                XMI11Export.addTaggedValue((Element)myElement, myWriter, idParent, cardinalityKey);
            }
			myWriter.writeStartTag("UML", XMIAssociationEnd.ASSOCIATIONEND_MULTIPLICITY);
			myWriter.writeCloseBrasket();
			new XMIMultiplicity(myWriter, cardinality).writeXMI11Element();
			myWriter.writeEndTag("UML", XMIAssociationEnd.ASSOCIATIONEND_MULTIPLICITY);
            String idType = null;
            // Object and Node ends are referenced by model ID and all other elements by element
            // ID, so the participant idref matches the id used when that element is written.
            if ("Object".Equals(((Element)otherEnd).getUniqueName().getMetaclass()) || "Node".Equals(((Element)otherEnd).getUniqueName().getMetaclass()))
            {
                idType = XMI11Export.getModelID(otherEnd);
            }
            else
            {
                idType = XMI11Export.getElementID(otherEnd);
            }
            // The Unisys layout refers to the classifier through AssociationEnd.type and
            // Foundation.Core.Classifier; the other layout uses AssociationEnd.participant and
            // UML:Classifier.
            if (XMI11Export.isUnisysExport())
            {
                myWriter.writeStartTag("UML", XMIAssociationEnd.ASSOCIATIONEND_TYPE);
                myWriter.writeCloseBrasket();
                myWriter.writeStartTag("Foundation.Core.Classifier");
                myWriter.writeAttribute("xmi.idref", idType);
                myWriter.writeCloseBrasket(true);
                myWriter.writeEndTag("UML", XMIAssociationEnd.ASSOCIATIONEND_TYPE);
            }
            else
            {
                myWriter.writeStartTag("UML", XMIAssociationEnd.ASSOCIATIONEND_PARTICIPANT, true);
                myWriter.writeStartTag("UML", "Classifier");
                myWriter.writeAttribute("xmi.idref", idType);
                myWriter.writeCloseBrasket(true);
                myWriter.writeEndTag("UML", XMIAssociationEnd.ASSOCIATIONEND_PARTICIPANT);
            }
            myWriter.writeEndTag("UML", XMIAssociationEnd.ASSOCIATIONEND);
        }
		/// <summary>
		/// Set attribute value read from XMI.
		/// </summary>
		/// <param name="name">
		/// @param name
		/// </param>
		/// <param name="value">
		/// @param value
		/// </param>
		/// <exception cref="XMIException">
		/// @exception XMIException
		/// </exception>
		public override Entity setProperty(System.String name, System.String value)
		{
			// An empty or null xmi.id leaves the current id unchanged.
			if ("xmi.id".Equals(name) && value != null && value.Length > 0)
			{
				myID = value;
			}
			else if ("name".Equals(name) && value != null)
			{
				// A null name keeps the previous role.
				role = value;
			}
			else if ("visibility".Equals(name))
			{
				// Any value outside the listed set, including null, raises XMIException naming the
				// attribute and UML:AssociationEnd.
				if ("public".Equals(value) || "private".Equals(value) || "protected".Equals(value) || "package".Equals(value))
				{
					myVisibility = value;
				}
				else
				{
                    throw new XMIException("xmi.import.error.incorrect.attribute.value.in", "visibility", value, "UML" + ":" + XMIAssociationEnd.ASSOCIATIONEND);
				}
			}
			else if ("isSpecification".Equals(name))
			{
				if ("true".Equals(value))
				{
					specification = true;
				}
				else if ("false".Equals(value))
				{
					specification = false;
				}
				else
				{
                    throw new XMIException("xmi.import.error.incorrect.attribute.value.in", "isSpecification", value, "UML" + ":" + XMIAssociationEnd.ASSOCIATIONEND);
				}
			}
			else if ("isNavigable".Equals(name))
			{
				if ("true".Equals(value))
				{
					navigable = true;
				}
				else if ("false".Equals(value))
				{
					navigable = false;
				}
				else
				{
                    throw new XMIException("xmi.import.error.incorrect.attribute.value.in", "isNavigable", value, "UML" + ":" + XMIAssociationEnd.ASSOCIATIONEND);
				}
			}
			else if ("ordering".Equals(name))
			{
				if ("ordered".Equals(value) || "unordered".Equals(value))
				{
					ordering = value;
				}
				else
				{
                    throw new XMIException("xmi.import.error.incorrect.attribute.value.in", "ordering", value, "UML" + ":" + XMIAssociationEnd.ASSOCIATIONEND);
				}
			}
			else if ("aggregation".Equals(name))
			{
				if ("aggregate".Equals(value) || "composite".Equals(value) || "none".Equals(value))
				{
					aggregation = value;
				}
				else
				{
                    throw new XMIException("xmi.import.error.incorrect.attribute.value.in", "aggregation", value, "UML" + ":" + XMIAssociationEnd.ASSOCIATIONEND);
				}
			}
			else if ("targetScope".Equals(name))
			{
				if ("classifier".Equals(value) || "instance".Equals(value))
				{
					targetScope = value;
				}
				else
				{
                    throw new XMIException("xmi.import.error.incorrect.attribute.value.in", "targetScope", value, "UML" + ":" + XMIAssociationEnd.ASSOCIATIONEND);
				}
			}
			else if ("changeability".Equals(name))
			{
				if ("changeable".Equals(value) || "frozen".Equals(value) || "addOnly".Equals(value))
				{
					changeability = value;
				}
				else
				{
                    throw new XMIException("xmi.import.error.incorrect.attribute.value.in", "changeability", value, "UML" + ":" + XMIAssociationEnd.ASSOCIATIONEND);
				}
			}
			else if ("type".Equals(name))
			{
				// "type" and "participant" both fill the same idref; whichever is read last wins.
				idref = value;
			}
			else if ("participant".Equals(name))
			{
				idref = value;
			}
			// Returns the wrapped element whether or not the attribute name was recognised;
			// unknown names are ignored.
			return myElement;
		}
		/// <summary>
		/// Set reference to associated element if allowed.
		/// </summary>
		/// <param name="idref">
		/// @param idref
		/// </param>
		/// <exception cref="XMIException">
		/// @exception XMIException
		/// </exception>
		public override void  setReference(System.String idref)
		{
			// Outside an allowed state the call is silently ignored, so an idref already set from
			// "type" or "participant" is kept.
			if (allowReference)
			{
				this.idref = idref;
			}
		}
		/// <summary> 
		/// get type idref
		/// </summary>
		public virtual System.String getReference()
		{
			return idref;
		}
		/// <summary> 
		/// set allow to set reference to associated element on specified
		/// state
		/// </summary>
		/// <param name="allow">
		///  allow flag
		/// </param>
		public virtual void  setAllowReference(bool allow)
		{
			allowReference = allow;
		}
		/// <summary> 
		/// get role name
		/// </summary>
		/// <returns>
		/// String
		/// </returns>
		public virtual System.String getRole()
		{
			return role;
		}
		/// <summary> 
		/// Set multiplicity. Implementation depend from this type of class
		/// </summary>
		/// <param name="lower">
		/// Lower Cardinality
		/// </param>
		/// <param name="upper">
		/// Upper Cardinality
		/// </param>
		/// <exception cref="XMIException">
		/// Invalid multiplicity values
		/// </exception>
		public override void  setMultiplicity(System.String lower, System.String upper)
		{
			// Stores the converted property value; the conversion decides the format and any
			// exception for invalid bounds.
			myMultiplicity = XMIMultiplicity.toRwiPropertyValue(lower, upper);
		}
		/// <summary>
		/// Return multiplicity value
		/// </summary>
		public override System.String getMultiplicity()
		{
			return myMultiplicity;
		}
		/// <summary> 
		/// visibility value public/private/protected/package
		/// </summary>
		public virtual System.String getVisibility()
		{
			return myVisibility;
		}
		/// <summary> 
		/// isNavigable flag
		/// </summary>
		public virtual bool isNavigable()
		{
			return navigable;
		}
		/// <summary> 
		/// ordering
		/// </summary>
		public virtual System.String getOrdering()
		{
			return ordering;
		}
		/// <summary> 
		/// ordering
		/// </summary>
		public virtual bool isOrdered()
		{
			// A null or unset ordering counts as unordered.
			if ("ordered".Equals(ordering))
				return true;
			else
				return false;
		}
		/// <summary> 
		/// aggregation
		/// </summary>
		public virtual System.String getAggregation()
		{
			return aggregation;
		}
		/// <summary> 
		/// aggregation test
		/// </summary>
		/// <returns>
		/// boolean
		/// </returns>
		public virtual bool isAggregate()
		{
			if ("aggregate".Equals(aggregation))
				return true;
			else
				return false;
		}
		/// <summary> 
		/// composition test
		/// </summary>
		/// <returns>
		/// boolean
		/// </returns>
		public virtual bool isComposite()
		{
			if ("composite".Equals(aggregation))
				return true;
			else
				return false;
		}
		/// <summary> 
		/// target scope
		/// </summary>
		public virtual System.String getTargetScope()
		{
			return targetScope;
		}
		/// <summary> 
		/// changeability
		/// </summary>
		public virtual System.String getChangeability()
		{
			return changeability;
		}
		/// <summary> 
		/// get XMIAssociation
		/// </summary>
		public virtual XMIAssociation getAssociation()
		{
			return assoc;
		}
	}
}
