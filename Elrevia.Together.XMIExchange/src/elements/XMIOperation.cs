/*
 * Converts between a Together operation entity and its XMI 1.1 UML:Operation form, in both
 * directions. On export, the constructor runs the documentation, persistence, alias and
 * tagged-value writers. writeXMI11Element then emits the operation tag, the extra tagged values
 * from writeAdditionalProperties, and a BehavioralFeature.parameter list holding an optional
 * return parameter followed by one inout parameter per "Parameters" entry. On import,
 * firstPassParameters and the subroutine flag must be filled before createRwiElement, which
 * creates either a constructor or an operation. Its parametersGiven result then makes later
 * addParameter calls do nothing.
 */
using System;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.XMIExchange.util;

namespace Elrevia.Together.XMIExchange.elements
{
    /**
    * XMI representation of operation element.
    */
    public class XMIOperation : XMIElementImpl {
        /// <summary>
        /// Suffix for the return parameter's name, which is built as the operation name, a dot and
        /// this word, e.g. "getSize.Return".
        /// </summary>
        public const string RETURN = "Return";
        public const string OPERATION = "Operation";

        public string elementKind = OPERATION;
        public const string CONCURRENCY = "concurrency";

        /// <summary>
        /// Set through setSubroutine before createRwiElement; when true, the new operation is
        /// created from a template marked "$issubroutine".
        /// </summary>
        bool subroutine = false;

        /// <summary>
        /// Holds the scope the entity was created in after a successful createRwiElement, and is
        /// reset to null when creation yields nothing.
        /// </summary>
        Entity constructorParent = null;

        // The parameters read in pass 1: a constructor is created with them, as a class takes
        // one parameterless constructor only, an operation given them before it is named, as no
        // two of one name take the same parameters; neither is given any after.
        internal System.Collections.Generic.List<XMIParameter> firstPassParameters = new System.Collections.Generic.List<XMIParameter>();
        /// <summary>
        /// True once createRwiElement has placed the pass-1 parameter list on the created entity;
        /// addParameter then returns at once, so the same parameters are not added a second time.
        /// </summary>
        bool parametersGiven = false;

        public XMIOperation() {
            myName = OPERATION;
        }

        /// <summary>
        /// myID is fetched before the writeDocumentation, writePersistence, writeAlias and
        /// writeTaggedValues calls, all of which run at construction rather than in
        /// writeXMI11Element.
        /// </summary>
        public XMIOperation(XMLWriter writer, Entity element) : base(writer, element) {
            myName = OPERATION;

            myID = XMI11Export.getElementID(myElement);

            writeDocumentation();
            writePersistence();
            writeAlias();
            writeTaggedValues();
        }

        /**
        *  <UML:Operation
        *           xmi.id="STR[RefValue]"
        *           name="LST[0-INFINITY]_Name"
        *           [isRoot="TRUE | FALSE"]
        *           [isLeaf="TRUE | FALSE"]
        *           [isAbstract="TRUE | FALSE"]
        *           [isSpecification="TRUE | FALSE"]
        *           [visibility="public | protected | private"]
        *           [ownerScope="classifier | instance"]
        *           [concurrency="sequential | guarded | concurrent"]
        *           >
        *        <UML:ModelElement.stereotype>
        *          <UML:Stereotype
        *          [xmi.idref="STR[RefValue]"]? | [STR[Name]] >?
        *        </UML:ModelElement.stereotype>?
        *        <UML:BehavioralFeature.parameter>
        *           <UML:Parameter
        *             xmi.id="STR[RefValue]"
        *             name="LST[0-INFINITY]_name"
        *             [kind="in | out | inout | return"]
        *             [visibility="STRING[[a-zA-Z]+]"]
        *             [isSpecification="TRUE | FALSE"]
        *             [default="LST[0-INFINITY]_default"]
        *             [type="STRING[[a-zA-Z]+]"]>
        *               [<UML:Parameter.defaultValue>
        *                 <UML:Expression/>
        *                </UML:Parameter.defaultValue>]
        *               [<UML:Parameter.type>
        *                  <UML:DataType
        *                     xmi.idref="STR[RefValue]"/> | <UML:MetaClass xmi.idref="STR[RefValue]"/>
        *               </UML:Parameter.type>]
        *           </UML:Parameter>
        *         </UML:BehavioralFeature.parameter>
        *         [<Parameter kind="return">
        *               ...
        *          </Parameter>]
        *      </UML:Operation>
        */
        public override void writeXMI11Element() {
            base.writeXMI11Element();

            myWriter.writeStartTag(UML, myName);
            myWriter.writeAttribute("xmi.id", myID);
            // The operation name is read once here and reused below to name the return parameter.
            string name = ((PropertyMap)myElement).getPropertyValue(XMIPropertySet.NAME);
            myWriter.writeAttribute("name", name, true);
            myWriter.writeAttribute("visibility", visibilityValue());
            myWriter.writeAttribute("isSpecification", isSpecificationValue(), true);
            myWriter.writeAttribute("isAbstract", isAbstractValue(), true);

            myWriter.writeAttribute("ownerScope", ownerScopeValue());

            myWriter.writeAttribute(CONCURRENCY, concurrencyValue(), true);

            // The specification attribute is emitted only when the entity has non-empty
            // "Semantics" text; otherwise it is left out rather than written empty.
            string semantics = ((PropertyMap)myElement).getPropertyValue("Semantics");
            if (semantics != null && semantics.Length > 0) {
                myWriter.writeAttribute("specification", semantics);
            }
            writeStereotype();
            // Closes the start tag, so the tagged values written next by writeAdditionalProperties
            // land inside the operation element, ahead of its parameter list.
            myWriter.writeCloseBrasket();

            writeAdditionalProperties();

            //write arguments for this operation
            myWriter.writeStartTag(UML, "BehavioralFeature.parameter", true);

            string paramName = null, paramType = null;
            Entity paramEntity = null;
            Property property = null;
            XMIParameter parameter = null;
            PropertyMap propertyValue = null;
            string languageType = null;

            // Insert the default return value
            paramName = name + '.' + RETURN;
            languageType = ((PropertyMap)myElement).getPropertyValue("TypeName");

            paramType = ((PropertyMap)myElement).getPropertyValue(XMIPropertySet.TYPE_REFERENCED_ELEMENT);

            if (paramEntity != null) {
                parameter = new XMIParameter(myWriter, paramName, paramEntity, "return");
                parameter.writeXMI11Element();
            }
            else {
                // A return parameter is written only for a non-empty type other than "Void". For
                // example, TypeName "int" on operation "count" writes a return parameter
                // "count.Return" of type "int", while "Void" or an empty value writes none.
                if (languageType != null  && languageType.Length > 0
                    && !"Void".Equals(languageType))
                {
                    parameter = new XMIParameter(myWriter, paramName, languageType, "return");
                    parameter.writeXMI11Element();
                }
            }

            //write parameters
            XMIExportProperties exportData = (XMIExportProperties)InterchangeUtils.getExportData();

            // Each entry of the "Parameters" property becomes one parameter, and entries with no
            // subproperty map are skipped. Every written parameter gets kind "inout", whatever its
            // direction in the model.
            PropertyEnumeration properties = ((PropertyMap)myElement).properties("Parameters");
            while (properties.hasMoreElements())
            {
                property = (Property)properties.next();
                string propName = property.getName();
                string propValue = property.getValue();
                propertyValue = (PropertyMap)property.getSubproperties();

                if (propertyValue != null) {
                    // Reset for each entry, so a type found for one parameter does not carry over
                    // to a later one that has no referenced element.
                    paramEntity = null;
                    paramName = propertyValue.getPropertyValue(XMIPropertySet.NAME);
                    languageType = propertyValue.getPropertyValue("TypeName");

                    paramType = propertyValue.getPropertyValue(XMIPropertySet.TYPE_REFERENCED_ELEMENT);
                    if (paramType != null) {
                        // A referenced type is looked up in the model among the entities included
                        // in the current export. When it resolves, the parameter is written
                        // against that entity; otherwise against its "TypeName" text.
                        Elrevia.Together.OpenAPI3.Model.Elements.Model model = ((Element)myElement).getModel();
                        paramEntity = (Entity)model.findReferencedElement(paramType, exportData.includedEntities);
                    }

                    if (paramEntity != null) {
                        parameter = new XMIParameter(myWriter, paramName, paramEntity, "inout");
                    }
                    else
                    {
                        parameter = new XMIParameter(myWriter, paramName, languageType, "inout");
                    }
                    parameter.writeXMI11Element();
                }
            }

            myWriter.writeEndTag(UML, "BehavioralFeature.parameter");
            myWriter.write(new Entity2DOM(this).ToString());
            myWriter.writeEndTag(UML, myName);
        }

        /**
         * Creates element in RWI project structure.
         * New constructors for classifiers are created. They are of the type XMIOperation. Not type as they are a distinct
         * entity now.
        * @roseuid 3B0441580123
        */
        public override Entity createRwiElement(Entity parent) {
            // The name read in pass 1 is the pattern: an operation named as its class (or "New")
            // is created a constructor.
            Entity packageEntity = createRwiElement(parent, myName);
            return packageEntity;
        }

        /**
        * @roseuid 3B080E5103AE
        */
        public override Entity createRwiElement(Entity parent, string pattern) {
            // The parent is the owning class; its name and original name are what the pattern is
            // compared with to detect a constructor.
            Entity scope = parent;
            string name = ((PropertyMap)parent).getPropertyValue(XMIPropertySet.NAME);
            string originalName = ((PropertyMap)parent).getPropertyValue(XMIPropertySet.ORIGINAL_NAME);

            // A deleted parent only produces a console message; creation still goes ahead.
            if (((Element)scope).isDeleted())
            {
                Console.WriteLine("Class deleted !!!");
            }

            // Joins the text of every pass-1 parameter with ", ", skipping null texts; e.g. texts
            // "int a", null and "string b" give "int a, string b". With no parameters, or only
            // null texts, the result stays null.
            string parameters = null;
            foreach (XMIParameter parameter in firstPassParameters)
            {
                string text = parameter.getParameterText();
                if (text != null)
                    parameters = parameters == null ? text : parameters + ", " + text;
            }
            // Special fix to support constructors
            if (pattern.Equals(name) || pattern.Equals(originalName) || pattern.Equals("New"))
            {
                Diagnostic.print("Creating constructor");
                Entity entityTemplate = null;
                // Parameters are passed in through a creation template, so the constructor is
                // created with its parameter list already set; with no parameters the template
                // stays null.
                if (parameters != null)
                {
                    entityTemplate = ((Element)parent).getModel().createEntityTemplate();
                    ((PropertyMap)entityTemplate).setPropertyValue("Params", parameters);
                }
                // If the constructor cannot be created, the import of this operation stops with an
                // XMIException naming the class.
                if (((Container)scope).canCreateChildEntity(Constructor.UNIQUENAME, entityTemplate))
                {
                    myElement = ((Container)scope).createChildEntity(Constructor.UNIQUENAME, entityTemplate);
                    parametersGiven = entityTemplate != null;
                } else {
                    throw new XMIException("xmi.import.error.cannot.create.constructor.for", name);
                }
            }
            else if (((Container)scope).canCreateChildEntity(OPERATION, null))
            {
                Entity entityTemplate = null;
                if (subroutine)
                {
                    // Set up my template to be a subroutine
                    entityTemplate = ((Element)parent).getModel().createEntityTemplate();
                    ((PropertyMap)entityTemplate).setPropertyValue( "$issubroutine", java.lang.Boolean.TRUE.ToString());
                }

                myElement = ((Container)scope).createChildEntity(OPERATION, entityTemplate);
                // Here the parameters are set after creation, and only when the entity accepts
                // them. If it refuses, parametersGiven stays false, and parameters are then added
                // one by one through addParameter.
                parametersGiven = parameters != null && myElement != null && ((PropertyMap)myElement).canSetPropertyValue("Params", parameters);
                if (parametersGiven)
                    ((PropertyMap)myElement).setPropertyValue("Params", parameters);
            } else {
                throw new XMIException("xmi.import.error.cannot.create", OPERATION);
            }

            // A null result from either branch is logged and then throws; on success the scope is
            // remembered in constructorParent.
            if (myElement != null) {
                constructorParent = scope;

                Diagnostic.print("xmi.import.created", ((Element)myElement).getUniqueName().getMetaclass(), ((PropertyMap)myElement).getPropertyValue("$name"));
            } else {
                constructorParent = null;
                Diagnostic.print("Failed to create RwiElement");
                throw new XMIException("xmi.import.error.cannot.create", OPERATION);
            }
            return myElement;
        }

        /// <summary>
        /// An operation's ownerScope "classifier" makes it Static, and its visibility is set, as an attribute's are.
        /// </summary>
        public override Entity setProperty(string name, string value) {
            // The base class handles the property first; ownerScope and visibility are then also
            // applied to the entity, and the base result is returned unchanged.
            Entity result = base.setProperty(name, value);
            if ("ownerScope".Equals(name))
                setOwnerScope(value);
            else if ("visibility".Equals(name))
                setVisibility(myElement, value);
            return result;
        }

        /**
        * Adds a parameter
        * @roseuid 3B0448D00055
        */
        public virtual void addParameter(string name, string type) {
            Diagnostic.print("Adding operation parameter " + name + " " + type);
            // Once createRwiElement has set the whole parameter list, per-parameter calls are
            // ignored, so nothing is duplicated.
            if (parametersGiven)
                return;
            string paramVal = paramNameType(name, type);
            // Each parameter is appended as one more "Params" value; if the entity refuses it, an
            // XMIException names the parameter text and the operation.
            if (((PropertyMap)myElement).canAddProperty("Params", paramVal)) {
                ((PropertyMap)myElement).addProperty("Params", paramVal);
            } else {
                throw new XMIException("Cannot_set_parameters__31",paramVal, ((PropertyMap)myElement).getPropertyValue(XMIPropertySet.NAME));
            }
        }

        /**
        * Returns parameter transformed from old style to new style
        * @roseuid 3F107B960355
        */
        internal string paramNameType(string name, string type)
        {
            string ret = "";
            // A name that is a keyword of the language is escaped: "[when] As Date", "int @event".
            if ("vbnet".Equals(getLanguage()))
            {
                ret = (Microsoft.CodeAnalysis.VisualBasic.SyntaxFacts.IsReservedKeyword(Microsoft.CodeAnalysis.VisualBasic.SyntaxFacts.GetKeywordKind(name)) ? "[" + name + "]" : name) + " As " + type;
            }
            else
            {
                ret = type + " " + (Microsoft.CodeAnalysis.CSharp.SyntaxFacts.GetKeywordKind(name) != Microsoft.CodeAnalysis.CSharp.SyntaxKind.None ? "@" + name : name);
            }
            return ret;
        }

        /**
        * Returns active language
        * @roseuid 3F11F42A0205
        */
        private string getLanguage() {
            string retVal = null;
            Entity scope = InterchangeUtils.getImportData().getProject();
            retVal = ((PropertyMap)scope).getPropertyValue("$language");
            return retVal;
        }

        public virtual void setParameters() {
        }

        /**
         * Writes additional properties of Operation
         */
        public virtual void writeAdditionalProperties() {
            if (myElement == null)
                return;

            // using name of property as is in PropertySchema.xml
            // Extern
            if (BooleanUtil.toPropertyValue(true).Equals(((PropertyMap)myElement).getPropertyValue("Extern")))
            {
                // Written only when "Extern" equals the stored form of true, as with $native and
                // $synchronized below; any other value, null included, writes nothing.
                XMI11Export.addTaggedValue((Element)myElement, myWriter, myID, "Extern");
            }

            // $native
            if (BooleanUtil.toPropertyValue(true).Equals(((PropertyMap)myElement).getPropertyValue("$native")))
            {
                XMI11Export.addTaggedValue((Element)myElement, myWriter, myID, "$native");
            }

            // $synchronized
            if (BooleanUtil.toPropertyValue(true).Equals(((PropertyMap)myElement).getPropertyValue("$synchronized")))
            {
                XMI11Export.addTaggedValue((Element)myElement, myWriter, myID, "$synchronized");
            }

            // Override
            if (BooleanUtil.toPropertyValue(true).Equals(((PropertyMap)myElement).getPropertyValue("Override")))
            {
                // Unlike the flags above, Override is written as an explicit tagged value with the
                // literal text "true", not taken from the entity's stored value.
                XMI11Export.addTaggedValue(new XMITaggedValue(myWriter, myID, "Override", "true"));
            }

            // Each non-empty "$throws" entry becomes a separate tagged value, so an operation
            // declaring two exceptions gets two of them; empty or null entries are skipped.
            PropertyEnumeration properties = ((PropertyMap)myElement).properties("$throws");
            while (properties.hasMoreElements())
            {
                Property property = (Property)properties.next();
                string propValue = property.getValue();

                if ( propValue != null && propValue.Length > 0)
                {
                    XMI11Export.addTaggedValue(new XMITaggedValue(myWriter, myID, "$throws", propValue));
                }
            }

            //preconditions
            XMI11Export.addTaggedValue((Element)myElement, myWriter, myID, "@preconditions");
            //postconditions
            XMI11Export.addTaggedValue((Element)myElement, myWriter, myID, "@postconditions");
            //Input
            XMI11Export.addTaggedValue((Element)myElement, myWriter, myID, "Input");
            //Output
            XMI11Export.addTaggedValue((Element)myElement, myWriter, myID, "Output");
            //Time
            XMI11Export.addTaggedValue((Element)myElement, myWriter, myID, "Time");
        }

        /// <summary>
        /// A synchronized operation is guarded; any other is sequential.
        /// </summary>
        public virtual string concurrencyValue() {
            return "True".Equals(((PropertyMap)myElement).getPropertyValue(XMIPropertySet.SYNCHRONIZED)) ? "guarded" : "sequential";
        }

        public virtual bool isSubroutine ()
        {
            return subroutine;
        }

        public virtual void setSubroutine (bool b)
        {
            subroutine = b;
        }
    }
}
