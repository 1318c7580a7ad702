using System;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.XMIExchange.util;

namespace Elrevia.Together.XMIExchange.elements
{
	/// <summary>
	/// Receives a stereotype element from the elements package.
	/// </summary>
	public class XMIStereotype : XMIAbstractElement
	{
		public const String STEREOTYPE                = "Stereotype";
		public const String STEREOTYPE_EXTENDEDELEMENT = STEREOTYPE + ".extendedElement";
		public const String STEREOTYPE_BASECLASS      = STEREOTYPE + ".baseClass";
		public const String STEREOTYPE_INCLUDE        = "include";
		public const String STEREOTYPE_EXTEND         = "extend";
		public const String STEREOTYPE_ENUM           = "enum";
		public const String STEREOTYPE_STRUCT         = "structure";
		public const String STEREOTYPE_DELEGATE       = "delegate";
		public const String STEREOTYPE_UNION          = "union";
		public const String STEREOTYPE_CONSTRUCTOR    = "constructor";
		public const String STEREOTYPE_EXCEPTION      = "exception";
		public const String STEREOTYPE_VALUETYPE      = "valuetype";

		private String _xmiName;
		private String _baseClass;
		private String _reference;
		private String _icon;
		private bool _allowReference;
		private bool _isSpecification;

		/// <summary>
		/// The default constructor of this class.
		/// </summary>
		public XMIStereotype()
		{
			this._allowReference = false;

		}//end XMIStereotype()

		/// <summary>
		/// The constructor of this class.
		/// </summary>
		/// <param name="writer">The parameter is the XMLWriter used to write XMI.</param>
		/// <param name="name">The internal stringified name of the Stereotype.</param>
		/// <param name="baseClass">the base class (e.g. 'Class')</param>
		/// <param name="idref">the id of some other XMI element</param>
		public XMIStereotype(XMLWriter writer, String name, 
							 String baseClass, String idref) : base(writer)
		{
			this._reference = idref;
			this._xmiName    = name;
			this._baseClass = baseClass;
			myName = XMIStereotype.STEREOTYPE;
			myID = XMI11Export.getDiagramElementID(this);
		}//end XMIStereotype

		/// <summary>
		/// Writes out an 'UML' tagged element to the output file.
		/// </summary>
		public override void writeXMI11Element()
		{
		  // Stereotypes named "Association Link" are never written.
		  if(String.Equals("Association Link", _xmiName))
			return;
            
		  myWriter.writeComments("==================== " + _xmiName + " [Stereotype] ====================");
		  
		  myWriter.writeStartTag("UML", myName);

		  myWriter.writeAttribute("xmi.id", myID); 
            
		  // interface requires name "Interface" (Rose stereotype idiosyncrasy)
		  if(XMI11Export.isTCCSpecificExport() && String.Equals("INTERFACE", _xmiName.ToUpper()))
			myWriter.writeAttribute("name", "Interface", true); 
		  else
			myWriter.writeAttribute("name", _xmiName, true); 

		  myWriter.writeAttribute("visibility", "public");   
		  myWriter.writeAttribute("isSpecification", "false");   
		  myWriter.writeAttribute("icon", "");

		  // Unisys output uses a baseClass attribute plus an extendedElement reference; otherwise
		  // baseClass is written as a child element, and with no base class the tag is closed
		  // empty.
		  if(XMI11Export.isUnisysExport()) 
		  {
			myWriter.writeAttribute("baseClass", _baseClass); 
			// Unisys requires <Stereotype.extendedElement> tag
			myWriter.writeCloseBrasket();
			myWriter.writeStartTag("UML", XMIStereotype.STEREOTYPE_EXTENDEDELEMENT, true);
			myWriter.writeStartTag("Foundation.Core.ModelElement");
			myWriter.writeAttribute("xmi.idref", _reference);
			myWriter.writeCloseBrasket(true);
			myWriter.writeEndTag("UML", XMIStereotype.STEREOTYPE_EXTENDEDELEMENT);
			myWriter.write(new Entity2DOM(this).ToString());

			myWriter.writeEndTag("UML", myName);

		  }//end unisys
		  else if(_baseClass != null && _baseClass.Length != 0) 
		  {
			// XMI standard api leaves this xmi version vague - also (as of spec1.3)
			// no longer mentions the Stereotype.extendedElement tag - use base attribute
			// for now (we can change things as we see fit)
			myWriter.writeCloseBrasket();
			myWriter.writeStartTag("UML", XMIStereotype.STEREOTYPE_BASECLASS, true);
			myWriter.writeCDATA(_baseClass);
			myWriter.writeEndTag("UML", XMIStereotype.STEREOTYPE_BASECLASS);
			myWriter.write(new Entity2DOM(this).ToString());

			myWriter.writeEndTag("UML", myName);

		  }//end standard
		  else 
		  {
			// With no base class the empty tag is closed at once, so no extra properties are
			// written.
			myWriter.writeCloseBrasket(true);
		  }
		}//end writeXMI11Element

		/// <summary>
		/// Returns the name of this stereotype.
		/// @return The name of this xmi element.
		/// </summary>
		public override String getName() 
		{
		    return this._xmiName;
		}//end getName

		/// <summary>
		/// Returns the reference of this stereotype.
		/// </summary>
		/// <returns>The IDREF attribute of this element. This is the pointer to the 
		///          element being extended by this stereotype</returns>
		public virtual String getReference()
		{
			return this._reference;
		}//end getReference

		/// <summary>
		/// Returns the base class of this stereotype.
		/// </summary>
		/// <returns>The base class of the element being 
		///          extended by this stereotype</returns>
		public virtual String getBaseClass()
		{
			return this._baseClass;
		}//end getBaseClass

		/// <summary>
		/// Sets the reference for this stereotype.
		/// </summary>
		/// <param name="ref">The unique reference name to another element in the XMI file.</param>
		public override void setReference(String @ref)
		{
			this._reference = @ref;

			// stereotype reference string is a list of ids of XmiElements the
			// stereotype applies to, delimited with blank, e.g.:
			// <Stereotype xmi.id = 'sif' name = 'iterator' baseClass = 'Class Class::Attribute' isSpecification = 'false'>
			//  <Stereotype.extendedElement>
			//		<ModelElement xmi.idref = '_-cgk.k0RBq1TP3lOJXtOA Class::Attribute::_-cgk.k0RBq1TP3lOJXtOA'/>
			//	<Stereotype.extendedElement>
			//</Stereotype>

			java.util.StringTokenizer tokenizer = new java.util.StringTokenizer(@ref, " ", false);
			while(tokenizer.hasMoreElements())
			{
				// Each space separated id registers this stereotype for that element, so one
				// stereotype can apply to several elements.
				String id = (String)tokenizer.nextToken();
				
				if( id == null || String.Equals(id,"") )
				  throw new XMIException("xmi.import.error.cannot.set.stereotype", _xmiName);
				else
				  XMI11Import.addStereotype(id, this);
			}
		}//end setReference

		public virtual void allowReference(bool allow)
		{
			this._allowReference = allow;
		}//end allowReference

		/// <summary>
		/// Sets the value to the property with the name specified.
		/// </summary>
		/// <param name="name">The name of the property to set.</param>
		/// <param name="value">The value of the property to be set.</param>
		/// <returns>The entity the property is set for</returns>
		public override Entity setProperty(String name, String value) 
		{

			// An empty or null id is ignored rather than registered.
			if("xmi.id".Equals(name) && value != null && value.Length != 0 )
			{
				this.myID = value;
				XMI11Import.addStereotypeById(myID, this);

			}
			else if("name".Equals(name) && value != null)
				this._xmiName = value;
			else if("visibility".Equals(name))
			{
				// Only the four UML visibility kinds are accepted; anything else, including null,
				// aborts the import.
				if("public".Equals(value)
					|| "private".Equals(value)
					|| "protected".Equals(value)
					|| "package".Equals(value))
				{
					this.myVisibility = value;
				}
				else
				{
					throw new XMIException("xmi.import.error.incorrect.attribute.value", 
						name, value);
				}

			}//end visibility
			else if("isSpecification".Equals(name))
			{
				// Only the exact lowercase "true" or "false" is accepted.
				if("true".Equals(value))
				{
					this._isSpecification = true;
				}
				else if("false".Equals(value))
				{
					this._isSpecification = false;
				}
				else
				{
					throw new XMIException("xmi.import.error.incorrect.attribute.value", 
						name, value);
				}

			}//end isSpecification
			else if("icon".Equals(name))
			{
				this._icon = value;
			}//end icon
			else if("baseClass".Equals(name))
			{
				this._baseClass = value;
			}//end baseclass
			else if("extendedElement".Equals(name))
			{
				setReference(value);
			}//end extendedElement

			// Always returns null, because a stereotype has no model entity of its own.
			return null;
		}//end setProperty

		/// <summary>
		/// Sets the stereotype for the attributed Entity.
		/// </summary>
		/// <param name="rwiElement">The element that this stereotype tag is attributed to.</param>
		public virtual void setStereotype(Entity rwiElement)
		{
			if(rwiElement != null)
			{
				// The name may hold several stereotypes separated by ';'; the trailing ';' makes a
				// single name split into one token. Each is applied in turn, so the last one the
				// element accepts is the value that remains.
				String cstr = getName() + ";";
				java.util.StringTokenizer tokenizer = new java.util.StringTokenizer(cstr, ";");
				while(tokenizer.hasMoreElements())
				{
					String str = (String)tokenizer.nextToken();
					this._setStereotype(rwiElement, str);
				}
			}
			else
			{
				throw new XMIException("xmi.import.error.cannot.set.property2", 
					"@stereotype", getName());
			}
		}//end setStereotype()
	
		/// <summary>
		/// Performs the actual setting of the tool specific stereotype.
		/// Called by setStereotype().
		/// </summary>
		/// <param name="rwiElement">The element that this stereotype tag is attributed to.</param>
		/// <param name="cstr">The stereotype string that is to be set for the element.</param>
		private void _setStereotype(Entity rwiElement, String cstr)
		{
			Diagnostic.print("Setting stereotype internal " + cstr + " to " + rwiElement.getPropertyValue("$name"));

			// Any casing of "interface" is stored as lowercase "interface", the reverse of the
			// export mapping.
			if(String.Equals("INTERFACE", cstr.ToUpper()))
				cstr = "interface";

			// A stereotype the element does not accept is silently skipped.
			if(rwiElement.canSetPropertyValue("@stereotype", cstr))
				rwiElement.setPropertyValue("@stereotype", cstr);

		}//end _setStereotype

	}
}
