/*
 * Exports a data type as an XMI 1.1 UML DataType and, on import, registers a parsed data type with
 * XMI11Import under its XMI id. On import, xmi.id and name may arrive in either order, and the
 * type is registered when the second of them arrives, with its name mapped through
 * convertToSystemType. The conversion tables are static, shared by all instances and filled once
 * by the static constructor. Which table applies depends on the $language of the project being
 * imported.
 */
using System;
using System.Collections;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.XMIExchange.util;

namespace Elrevia.Together.XMIExchange.elements
{
    public class XMIDataType: XMIElementImpl
    {
        public const string DATATYPE = "DataType";
        /// <summary>
        /// Name of the type: $fullName of the exported entity, the name given to the string
        /// constructor, or the imported name attribute; it is also the key that convertToSystemType
        /// looks up.
        /// </summary>
        private string dtName;
        private static Hashtable java_conversionTable = new Hashtable();
        private static Hashtable cs_conversionTable = new Hashtable();
        private static Hashtable vb_conversionTable = new Hashtable();

        /// <summary>
        /// A C# built-in type's name becomes its VB.NET one in a VB.NET project ("int": Integer), and
        /// the VB.NET one the C# one in a C# project.
        /// </summary>
        static XMIDataType()
        {
            string[] cs = { "bool", "byte", "sbyte", "char", "short", "ushort", "int", "uint", "long", "ulong", "float", "double", "decimal", "string", "object", "System.DateTime", "void" };
            string[] vb = { "Boolean", "Byte", "SByte", "Char", "Short", "UShort", "Integer", "UInteger", "Long", "ULong", "Single", "Double", "Decimal", "String", "Object", "Date", "Void" };
            for (int i = 0; i < cs.Length; i++)
            {
                vb_conversionTable[cs[i]] = vb[i];
                cs_conversionTable[vb[i]] = cs[i];
            }
        }

        /// <summary>
        /// Used on import and by convertTypeName, where dtName is set afterwards.
        /// </summary>
        public XMIDataType()
        {
        }

        public XMIDataType(XMLWriter writer, Entity dataType): base(writer, dataType)
        {
            this.myName = "DataType";
            this.dtName = dataType.getPropertyValue("$fullName");
        }

        /// <summary>
        /// Exports a type known only by name; myElement is null, so writeXMI11Element derives the
        /// model id from the name.
        /// </summary>
        public XMIDataType(XMLWriter writer, string name): base(writer, null)
        {
            this.myName = "DataType";
            this.dtName = name;
        }

        public override void writeXMI11Element()
        {
            base.writeXMI11Element();
            this.myWriter.writeStartTag("UML", this.myName);
            string modelId;
            if (this.myElement != null)
            {
                modelId = XMI11Export.getModelID(this.myElement);
            }
            else
            {
                modelId = XMI11Export.getModelID(this.dtName);
            }
            this.myWriter.writeAttribute("xmi.id", modelId);
            this.myWriter.writeAttribute("name", this.dtName, true);
            // Visibility and isSpecification are fixed values, not read from the entity.
            this.myWriter.writeAttribute("visibility", "public");
            this.myWriter.writeAttribute("isSpecification", "false");
            this.writeStereotype();
            this.myWriter.writeCloseBrasket(true);
        }

        /// <summary>
        /// Whichever of xmi.id and name arrives second triggers XMI11Import.addDatatype. Example:
        /// xmi.id "d1" and then name "Integer" in a C# project: the first call, with no name yet,
        /// only stores d1, and the second registers d1 with "int". A null value or any other
        /// attribute name changes nothing, and the element, possibly null, is returned.
        /// </summary>
        public override Elrevia.Together.OpenAPI3.Model.Elements.Entity setProperty(string name, string value)
        {
            if ("xmi.id".Equals(name) && value != null)
            {
                this.myID = value;
                if (this.dtName != null && this.dtName.Length != 0)
                {
                    XMI11Import.addDatatype(this.myID, this.convertToSystemType(this.dtName));
                    Diagnostic.print(
                        "XMIDataType.setProperty1, datatype \"" + this.dtName +
                          "\"[" + this.myID + "] added");
                }
            }
            else
            {
                if ("name".Equals(name) && value != null)
                {
                    this.dtName = value;
                    if (this.myID != null && this.myID.Length != 0)
                    {
                        XMI11Import.addDatatype(this.myID, this.convertToSystemType(this.dtName));
                        Diagnostic.print(
                            "XMIDataType.setProperty2, datatype \"" + this.dtName +
                              "\"[" + this.myID + "] added");
                    }
                }
            }
            Entity result = this.myElement;
            return result;
        }

        /// <summary>
        /// Reads $language from the import data's project on each call, so results follow the
        /// project currently being imported.
        /// </summary>
        public static string getLanguage()
        {
            string result = null;
            Entity project = InterchangeUtils.getImportData().getProject();
            result = project.getPropertyValue("$language");
            return result;
        }

        public virtual bool isCSharpProject()
        {
            bool result = ("csharp".Equals(XMIDataType.getLanguage()));
            return result;
        }

        public virtual bool isVBProject()
        {
            bool result = ("vbnet".Equals(XMIDataType.getLanguage()));
            return result;
        }

        /// <summary>
        /// With a non-null type, dtName is looked up first in java_conversionTable, then in the C#
        /// or VB.NET table for the project language; when none yields a value, type is returned
        /// unchanged, so "MyType" stays "MyType". A null type yields null.
        /// </summary>
        public virtual string convertToSystemType(string type)
        {
            string result = type;
            if (type != null)
            {
                result = ((string) java_conversionTable[this.dtName]);
                if (result == null)
                {
                    if (this.isCSharpProject())
                    {
                        result = ((string) cs_conversionTable[this.dtName]);
                    }
                    else
                    {
                        if (this.isVBProject())
                        {
                            result = ((string) vb_conversionTable[this.dtName]);
                        }
                    }
                }
            }

            string rslt = result == null ? type : result;
            return rslt;
        }

        /// <summary>A type name of an element ("TypeName"), converted for the project language as a data type's is.</summary>
        public static string convertTypeName(string type)
        {
            // A temporary instance supplies the dtName that the lookup uses.
            XMIDataType dataType = new XMIDataType();
            dataType.dtName = type;
            return dataType.convertToSystemType(type);
        }
    }
}
