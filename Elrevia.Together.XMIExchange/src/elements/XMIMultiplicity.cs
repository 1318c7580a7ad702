/*
 * Converts between a single multiplicity string such as "1..*" and a lower/upper pair, and writes
 * that pair as an XMI 1.1 Multiplicity element. On export, the constructor splits the string into
 * myLower and myUpper, and writeXMI11Element writes them out. On import, setProperty collects the
 * lower and upper attributes one at a time, and getRwiPropertyValue turns the pair back into a
 * string through toRwiPropertyValue. The static setters store such a string on a model entity as
 * its supplier or client cardinality.
 */
using System;
using com.ms.vjsharp.cor;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.XMIExchange.util;

namespace Elrevia.Together.XMIExchange.elements
{
	/// <remarks>
	/// Summary description for XMIMultiplicity.
	/// </remarks>
	public class XMIMultiplicity : XMIAbstractElement
	{
		public const string MULTIPLICITY = "Multiplicity";
		public const string MULTIPLICITY_RANGE = "Multiplicity.range";
		public const string MULTIPLICITYRANGE = "MultiplicityRange";
		public const string LOWER = "lower";
		public const string UPPER = "upper";
		/// <summary>
		/// The constructor and toRwiPropertyValue recognise only the five strings ZERO_OR_ONE, ONE,
		/// ZERO_OR_MORE, ONE_OR_MORE and NONE. An unbounded upper end is held as MORE, so "0..*"
		/// becomes lower "0" and upper "-1".
		/// </summary>
		public const string ZERO_OR_ONE = "0..1";
		public const string ONE = "1";
		public const string ZERO_OR_MORE = "0..*";
		public const string ONE_OR_MORE = "1..*";
		public const string NONE = "0";
		public const string MORE = "-1";
		/// <summary>
		/// Both bounds stay null until the constructor or setProperty sets them, and
		/// writeXMI11Element writes a range only when both are non-null.
		/// </summary>
		private string myLower;
		private string myUpper;
		public XMIMultiplicity()
		{
		}

		/// <summary>
		/// Any string outside the five recognised ones, including null, "2" or a bare "-1", matches
		/// no branch and leaves both bounds null, so writeXMI11Element then writes an element with
		/// no range.
		/// </summary>
		public XMIMultiplicity(XMLWriter writer,string multiplicity):base(writer)
		{
			this.myName = "Multiplicity";
			if (ZERO_OR_ONE.Equals(multiplicity))
			{
				this.myLower = "0";
				this.myUpper = "1";
			}
			else
			{
				if (ONE.Equals(multiplicity))
				{
					this.myLower = ONE;
					this.myUpper = ONE;
				}
				else
				{
					if (ZERO_OR_MORE.Equals(multiplicity))
					{
						this.myLower = "0";
						this.myUpper = "-1";
					}
					else
					{
						if (ONE_OR_MORE.Equals(multiplicity))
						{
							this.myLower = ONE;
							this.myUpper = "-1";
						}
						else if (NONE.Equals(multiplicity))
						{
							this.myLower = "0";
							this.myUpper = "0";
						}
					}
				}	
			}
			
		}

		/// <summary>
		/// With both bounds set, this writes the start tag, then a Multiplicity.range child holding
		/// one MultiplicityRange with lower and upper attributes, then the Entity2DOM output, then
		/// the end tag. Otherwise the start tag is closed with the true overload and no end tag
		/// follows.
		/// </summary>
		[JavaThrownExceptions("1;java/lang/Exception;")]
		public override void writeXMI11Element()
		{
			this.myWriter.writeStartTag("UML", this.myName);
			if ((this.myLower != null) && (this.myUpper != null))
			{
				this.myWriter.writeCloseBrasket();
				this.myWriter.writeStartTag("UML", "Multiplicity.range", true);
				this.myWriter.writeStartTag("UML", "MultiplicityRange");
				this.myWriter.writeAttribute("lower", this.myLower);
				this.myWriter.writeAttribute("upper", this.myUpper);
				this.myWriter.writeCloseBrasket(true);
				this.myWriter.writeEndTag("UML", "Multiplicity.range");
				((java.io.Writer) this.myWriter).write(new Entity2DOM((XMIAbstractElement) this).ToString());
				this.myWriter.writeEndTag("UML", this.myName);
			}
			else
			{
				this.myWriter.writeCloseBrasket(true);
			}
		}

		[JavaThrownExceptions("1;Elrevia/Together/XMIExchange/util/XMIException;")]
		public static void setMultiplicity(XMIElement xmiElement,string lower,string upper)
		{
			((XMIAbstractElement) xmiElement).setMultiplicity(lower,upper);
		}

		/// <summary>
		/// A null cardinality returns silently. A null entity, or a value the entity will not
		/// accept, throws XMIException.
		/// </summary>
		[JavaThrownExceptions("1;Elrevia/Together/XMIExchange/util/XMIException;")]
		public static void setSupplierCardinality(Entity rwiElement,string cardinality)
		{
			if ((cardinality == null))
			{
				return;
			}

			if (((Entity) rwiElement != null) && ((PropertyMap) rwiElement).canSetPropertyValue("@supplierCardinality",cardinality))
			{
				((PropertyMap) rwiElement).setPropertyValue("@supplierCardinality",cardinality);
			}
			else
			{
				throw new XMIException("xmi.import.error.cannot.set.property2","@supplierCardinality",cardinality);
			}
		}

		/// <summary>
		/// Follows the same rules as setSupplierCardinality, applied to the client-end property.
		/// </summary>
		[JavaThrownExceptions("1;Elrevia/Together/XMIExchange/util/XMIException;")]
		public static void setClientCardinality(Entity rwiElement,string cardinality)
		{
			if ((cardinality == null))
			{
				return;
			}

			if (((Entity) rwiElement != null) && ((PropertyMap) rwiElement).canSetPropertyValue("@clientCardinality",cardinality))
			{
				((PropertyMap) rwiElement).setPropertyValue("@clientCardinality",cardinality);
			}
			else
			{
				throw new XMIException("xmi.import.error.cannot.set.property2","@clientCardinality",cardinality);
			}
		}

		/// <summary>
		/// Reverses the constructor's mapping, so ("1", "-1") gives "1..*" and ("0", "0") gives
		/// "0". Any other pair, such as one with a null bound or an upper of "5", throws
		/// XMIException with both values in the message.
		/// </summary>
		[JavaThrownExceptions("1;Elrevia/Together/XMIExchange/util/XMIException;")]
		public static string toRwiPropertyValue(string lower,string upper)
		{
			string cardinality;
			if ((XMIMultiplicity.ONE.Equals(lower)) && (XMIMultiplicity.ONE.Equals(upper)) )
			{
				cardinality = XMIMultiplicity.ONE;
			}
			else
			{
				if ((XMIMultiplicity.NONE.Equals(lower)) && (XMIMultiplicity.ONE.Equals(upper)) )
				{
					cardinality = XMIMultiplicity.ZERO_OR_ONE;
				}
				else
				{
					if ((XMIMultiplicity.NONE.Equals(lower)) && (XMIMultiplicity.MORE.Equals(upper)))
					{
						cardinality = XMIMultiplicity.ZERO_OR_MORE;
					}
					else
					{
						if ((XMIMultiplicity.ONE.Equals(lower)) && (XMIMultiplicity.MORE.Equals(upper)))
						{
							cardinality = XMIMultiplicity.ONE_OR_MORE;
						}
							// "0" at the end is to allow Multiplicity.range={0,0}
							else if ((XMIMultiplicity.NONE.Equals(lower)) && (XMIMultiplicity.NONE.Equals(upper)))
							{
								cardinality = XMIMultiplicity.NONE;
							}
						else
						{
							throw new XMIException("xmi.import.error.incorrect.multiplicity",XMIMultiplicity.LOWER+" = '" + lower + "' "+ XMIMultiplicity.UPPER+" = '" + upper + "'");
						}
													}
				}
			}

			return cardinality;
		}

		/// <summary>
		/// Throws unless setProperty has already stored a recognised lower and upper, because null
		/// bounds match no pair.
		/// </summary>
		[JavaThrownExceptions("1;Elrevia/Together/XMIExchange/util/XMIException;")]
		public virtual string getRwiPropertyValue()
		{
			string cardinality = XMIMultiplicity.toRwiPropertyValue(this.myLower,this.myUpper);
			return cardinality;
		}

		/// <summary>
		/// Only lower and upper are kept, and each overwrites any earlier value. Every other name
		/// is only logged, and the method always returns null.
		/// </summary>
		[JavaThrownExceptions("1;Elrevia/Together/XMIExchange/util/XMIException;")]
		public override Entity setProperty(string name,string value)
		{
			Diagnostic.print("Multiplicity, setting property " + name + " = '" + value + "'");
			if (XMIMultiplicity.LOWER.Equals(name))
			{
				this.myLower = value;
			}
			else
			{
				if (XMIMultiplicity.UPPER.Equals(name))
				{
					this.myUpper = value;
				}
			}

			Entity ret = null;
			return ret;
		}

		/// <summary>
		/// Returns true for the four range strings, "1", "0" and the bare "-1", and false for null
		/// or anything else.
		/// </summary>
		public static bool isValidCardinality(string cardinality)
		{
			bool outExpr;
			if (((XMIMultiplicity.ZERO_OR_ONE.Equals(cardinality)) || (XMIMultiplicity.ONE.Equals(cardinality))) || (XMIMultiplicity.ZERO_OR_MORE.Equals(cardinality)) || (XMIMultiplicity.ONE_OR_MORE.Equals(cardinality)) || (XMIMultiplicity.MORE.Equals(cardinality)) || (XMIMultiplicity.NONE.Equals(cardinality)))
			{
				outExpr = true;
			}
			else
			{
				outExpr = false;
			}

			return outExpr;
		}
	}
}
