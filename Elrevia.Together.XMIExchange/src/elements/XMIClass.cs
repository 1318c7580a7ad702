/*
 * Converts class-like model entities (classes, interfaces, actors, use cases) to and from XMI 1.1.
 * On export, writeXMI11Element checks Rose compatibility and whether the element was already
 * exported, picks a stereotype through writeClassType, writes the element's attributes,
 * stereotype, optional namespace and generalization, then calls writeXMI11Content. After the class
 * end tag it writes the dependency links gathered in the associations field and the association
 * writers that writeXMI11Content returned. On import, setProperty runs once per XML attribute: it
 * registers the class as a datatype, may swap the element for an Enum, Struct or Delegate through
 * createSpecificClass, and records generalization, visibility, scope, changeability and namespace.
 * The fields tie the steps together: parentRef is set by createSpecificClass and used by
 * setProperty, and stereotypeProcessed is set by writeClassType and read by addStereotype.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;

using Elrevia.Together.InternalAPI;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;

using Elrevia.Together.XMIExchange.util;

namespace Elrevia.Together.XMIExchange.elements
{
    public partial class XMIClass : XMIElementImpl
    {
        /// <summary>
        /// These names serve both as the XMI tag held in myName and as model metaclass names; CLASS
        /// also decides whether isActive is written and whether visibility is applied on import.
        /// </summary>
        public const String CLASS = "Class";
        public const String INTERFACE = "Interface";        
        public const String ACTOR = "Actor";
        public const String USECASE = "UseCase";
        public const String CLASS_ISACTIVE= "Class.isActive";
        public const String USECASE_EXTENSIONPOINT = "UseCase.extensionPoint";
        
        private static java.util.Hashtable tagTable;

        private Reference parentRef;
        private java.util.Vector associations;
        private String type=null;
        private bool specificationRead = false;
        private bool stereotypeProcessed = false;
        private String ownerName=null;
        
        /// <summary>
        /// Parser constructor: the name is the XMI tag. "UseCase" becomes "Use Case" only in the
        /// local copy stored in type, while base already received the unchanged tag; for example,
        /// "UseCase" reaches base as is and type becomes "Use Case".
        /// </summary>
        public XMIClass (String name) : base(name)
        {   
            if (USECASE.Equals(name))
            {
                name = "Use Case";
            }
            type = name;
        }
        
        /// <summary>
        /// Export constructor over an existing entity; specificationRead is set only after
        /// initializeClass has run.
        /// </summary>
        public XMIClass(XMLWriter writer, Entity element, XMIDiagram diagram) : base(writer, element, diagram)
        {    
            initializeClass();
            specificationRead = true;
        }
        
        #region writer methods
        
        public override void writeXMI11Element() //throws Exception
        {
            base.writeXMI11Element();
            Diagnostic.print("Writing Class "+myElement.getPropertyValue("$name"));

            // For a Rose-specific export an incompatible element is skipped entirely;
            // isRoseCompatible has already recorded it as incompatible.
            if (!isRoseCompatible())
            {
                //leave it
            }
            else
            {
                String file = myElement.getPropertyValue("$file");
                // Entities whose $file ends in ".exe" are skipped, as are entities already in the
                // export registry, so each entity is written at most once along this path.
                if (file!=null && file.EndsWith(".exe"))
                {
                    // Ignore nested class .exe files 
                }
                else if (XMI11Export.isExported(myElement))
                {
                    // If we have already exported this Entity then ignore it 
                }
                else
                {
                    // If we are doing an XMI 1.1 then save the file info so
                    // Libraries and can be added after all well all libraries
                    // have been found. 
                    XMI11Export.addExportedElement(myElement, myID);

                    Entity parent = myElement.getParent();

                    // writeClassType runs before the start tag so that myStereotype is already
                    // chosen when writeStereotype is called below.
                    writeClassType();

                    // myName is the XMI tag, so an element parsed or created as "Class" is written
                    // as UML:Class.
                    myWriter.writeStartTag("UML", myName);
                    myWriter.writeAttribute("xmi.id",myID);

                    String d = myElement.getPropertyValue("$name");
                    myWriter.writeAttribute("name", d, true);
                    myWriter.writeAttribute("visibility", visibilityValue());
                    myWriter.writeAttribute("isSpecification", isSpecificationValue());
                    myWriter.writeAttribute("isAbstract", isAbstractValue(), true);

                    // TCC-specific exports also repeat the abstract flag as a $abstract tagged
                    // value beside the isAbstract attribute.
                    if (XMI11Export.isTCCSpecificExport() && "true".Equals(isAbstractValue()))
                        XMI11Export.addTaggedValue(myElement, myWriter, myID, "$abstract");
                    // A Sealed property equal to the property form of true becomes
                    // changeability="frozen"; setProperty maps "frozen" back to Sealed on import.
                    if (BooleanUtil.toPropertyValue(true).Equals(myElement.getPropertyValue("Sealed")))
                        myWriter.writeAttribute("changeability","frozen");
                    // Only Class elements carry isActive; interfaces, actors and use cases leave
                    // it out.
                    if (CLASS.Equals(myName))
                        myWriter.writeAttribute("isActive", isActiveValue());
                        
                    // ownerScope is written only when it is "classifier", so the instance scope is
                    // left implicit.
                    if ("classifier".Equals(ownerScopeValue()))
                        myWriter.writeAttribute("ownerScope", ownerScopeValue());

                    // A missing or empty Namespace property writes nothing; on import this
                    // attribute is kept in ownerName.
                    String namespaceName = myElement.getPropertyValue("Namespace");
                    if (namespaceName!=null && namespaceName.Length>0)
                    {
                        myWriter.writeAttribute("namespace", namespaceName);
                    }

                    writeStereotype();
                    myWriter.writeCloseBrasket();

                    // Unisys exports nest a reference to the diagram's id as the element's
                    // namespace.
                    if (myDiagram!=null && XMI11Export.isUnisysExport())
                    {
                        myWriter.writeStartTag("UML", "ModelElement.namespace", true);
                        myWriter.writeStartTag("Foundation.Core.Namespace");
                        myWriter.writeAttribute("xmi.idref", myDiagram.getId());
                        myWriter.writeCloseBrasket(true);
                        myWriter.writeEndTag("UML", "ModelElement.namespace");
                    }

                    // The base class is looked up by qualified name in the model. If it is not
                    // found there, the metamodel's Class or Interface metaclass matching this
                    // element's own metaclass is used instead, so a generalization is still
                    // written; for other metaclasses ole stays null and no generalization is
                    // written.
                    String baseClass = myElement.getPropertyValue("Extends");
                    Elrevia.Together.OpenAPI3.Model.Elements.Model model = InterchangeUtils.getExportData().getModel();
                    Entity ole = null;
                    if (baseClass!=null)
                    {
                        //change : search like in RationalROSEWINImport
                        ole = model.findByQualifiedName(baseClass);

                        if (ole==null) //can happen if baseclass isn't
                        {              //in current model
                            MetaModel metaModel = InterchangeUtils.getExportData().getMetaModel();

                            if (myElement.getUniqueName().getMetaclass().Equals(CLASS))
                                ole = metaModel.getMetaclass("Class");
                            else if (myElement.getUniqueName().getMetaclass().Equals(INTERFACE))
                                ole = metaModel.getMetaclass("Interface");
                        }
                    }

                    if (ole!=null)
                    {
                        // Unisys exports define the generalization inline with xmi.id; other
                        // dialects only refer to it with xmi.idref.
                        String id = getGeneralizationID(ole);

                        myWriter.writeStartTag("UML", "GeneralizableElement.generalization", true);

                        if (XMI11Export.isUnisysExport())
                        {
                            myWriter.writeStartTag("Foundation.Core.Generalization");
                            myWriter.writeAttribute("xmi.id",id);
                            myWriter.writeCloseBrasket(true);
                        }
                        else
                        {
                            myWriter.writeStartTag("UML", "Generalization");
                            myWriter.writeAttribute("xmi.idref", id);
                            myWriter.writeCloseBrasket(true);
                        }

                        myWriter.writeEndTag("UML", "GeneralizableElement.generalization");
                    }

                    // Content is written inside the class element, while the association writers
                    // it returns are held back until after the end tag, so they come out as
                    // siblings of the class rather than children.
                    java.util.Enumeration iter = writeXMI11Content();
                    // The Entity2DOM text for this element is written as is, just before the class
                    // end tag.
                    myWriter.write(new Entity2DOM(this).ToString());
                    myWriter.writeEndTag("UML", myName);
                    // Dependency links collected into the field by writeXMI11Content are written
                    // here, after the class end tag.
                    for (int i=0;i<associations.size();i++)
                        ElementWriter.writeElement(myWriter, (Entity)associations.elementAt(i), myDiagram);

                    // Each association writer returned by writeXMI11Content writes its own element
                    // now.
                    while(iter.hasMoreElements())
                    {
                        XMIElement e = (XMIElement) iter.nextElement();
                        e.writeXMI11Element();
                    }
                }
            }
        }
        
        #endregion

        #region parser methods

        // throws XMIException
        public override Entity createRwiElement(Entity parent)
        {
            // The XMI tag name held in myName is used as the kind of entity to create under the
            // parent.
            Entity Dre = createRwiElement(myName, parent);
            return Dre;
        }

        // throws XMIException
        public override Entity setProperty(String name, String value)
        {
            // The base handles the generic attributes first, so myID may already be set when the
            // checks below run.
            base.setProperty(name, value);
            
            // The datatype is registered once both the id and the name are known, whichever
            // attribute comes second; for example, xmi.id="a1" followed by name="Foo" registers
            // ("a1", "Foo") on the second call.
            if("xmi.id".Equals(name) || "name".Equals(name))
            {
                if ("name".Equals(name))
                    myName = value;

                if(myID != null && myID.Length != 0
                    && myName != null && myName.Length != 0)
                {                    
                    XMI11Import.addDatatype(myID, myName);
                    Diagnostic.print("ADD DATATYPE, datatype \"" + myName + "\"[" +  myID + "] added");
                }
            }

            // A stereotype is found either by this class's own id or by the id given in the
            // stereotype attribute; an empty value skips the lookup.
            if("xmi.id".Equals(name) || "stereotype".Equals(name))
            {
                if (value != null && value.Length > 0)
                {
                    XMIStereotype stereotype = null;
                    if ("xmi.id".Equals(name))
                        stereotype = XMI11Import.getStereotype(myID);
                    else if ("stereotype".Equals(name))
                        stereotype = XMI11Import.getStereotypeById(value);

                    if (stereotype != null)
                    {
                        String type1 = stereotype.getName();
                        Entity stereotypedElement = null;
                        
                        try
                        {
                            // createSpecificClass returns null for any stereotype other than enum,
                            // struct or delegate, so the current element is kept; when creation
                            // fails, the error is logged and the import goes on.
                            stereotypedElement = createSpecificClass(myParent, type1);
                        }
                        catch (XMIException ae)
                        {
                            Diagnostic.printError(ae);
                        }
                        
                        if (stereotypedElement != null)
                        {
                            // When an element already exists, its name and flags are copied onto
                            // the replacement, the original is deleted, and the stereotype entry
                            // that was used is removed so it is not applied a second time.
                            if (myElement!=null)
                            {
                                String e = myElement.getPropertyValue("$name");
                                stereotypedElement.setPropertyValue("originalName", myElement.getPropertyValue("originalName"));
                                stereotypedElement.setPropertyValue("$private", BooleanUtil.toPropertyValue(myElement.hasProperty("$private")));
                                stereotypedElement.setPropertyValue("$abstract", BooleanUtil.toPropertyValue(myElement.hasProperty("$abstract")));
                                stereotypedElement.setPropertyValue("$final", BooleanUtil.toPropertyValue(myElement.hasProperty("$final")));
                                stereotypedElement.setPropertyValue("Static", BooleanUtil.toPropertyValue(myElement.hasProperty("Static")));
                                myElement.delete();
                                stereotypedElement.setPropertyValue("$name", e);

                                if ("xmi.id".Equals(name))
                                    XMI11Import.removeStereotype(myID);
                                else if ("stereotype".Equals(name))
                                    XMI11Import.removeStereotypeById(value);
                            }
                            // When no element existed yet, the new specific element is adopted
                            // directly.
                            myElement = stereotypedElement;
                        }
                        if (myElement!=null)
                        {
                            // Registering under the XMI id lets later references resolve to the
                            // element, including a replacement created above.
                            XMI11Import.addElement(myID, myElement);
                        }
                    }
                    // parentRef is only set when createSpecificClass ran against a
                    // ReferenceCollection parent.
                    if (parentRef != null)
                        XMI11Import.addReference(myID, parentRef);
                }
            }
            else if ("visibility".Equals(name))
            {
                // Visibility is applied only to Class entities that do not carry $interface.
                if(myElement!=null && CLASS.Equals(myElement.getUniqueName().getMetaclass())
                        && !myElement.hasProperty("$interface"))
                {
                    setVisibility(myElement, value);
                }
            }
            else if ("generalization".Equals(name))
            {
                // the generalization itself
                XMIGeneralization generalization = new XMIGeneralization();
                // The generalization gets a temporary id and links the base named by the attribute
                // value (parent) to this class's id (child).
                generalization.setProperty("xmi.id", XMI11Import.getTemporaryID());
                generalization.setParent(value);
                generalization.setChild(myID);
            }
            else if ("ownerScope".Equals(name))
            {
                setOwnerScope(value);
            }
            else if ("changeability".Equals(name))
            {
                // Only "frozen" is handled, and Sealed is set only when the element accepts that
                // value.
                if (myElement!=null)
                {
                    // would need to handle "addOnly" value, but not supported in ROSE for class
                    if("frozen".Equals(value) && myElement.canSetPropertyValue("Sealed", BooleanUtil.toPropertyValue(true)))
                        myElement.setPropertyValue("Sealed", BooleanUtil.toPropertyValue(true));
                }
            }
            else if ("namespace".Equals(name))
            {
                Diagnostic.print("Found namespace \""+value+"\" for class \""+myName+"\"");
                // The namespace is only kept in ownerName here; nothing else in this method
                // applies it.
                ownerName = value;
            }

            // Returns the current element, which may be the stereotype-specific replacement.
            return myElement;
        }
        #endregion

        #region export methods
        /**
         * 
         * Writes the element and the owned_elements of this class and all the
         * Associations owned by this class and all the owned elements of the
         * Associations
         */
        // throws Exception
        public virtual java.util.Enumeration writeXMI11Content()
        {    
            Diagnostic.print("Processing Class members");
            // The local associations vector holds the writers returned for link features, while
            // this.associations holds dependency link entities that writeXMI11Element writes
            // later.
            java.util.Vector associations = new java.util.Vector();
            java.util.Vector ownedElements = new java.util.Vector();
            java.util.Vector classifiers = new java.util.Vector();
            java.util.Vector nestedClasses = new java.util.Vector();
            java.util.Vector extensionPoints = new java.util.Vector();

            // A single pass puts each child into one bucket according to its metaclass; myElement
            // is treated as a Container.
            EntityEnumeration iter = ((Container)myElement).childEntities();
            while(iter.hasMoreElements())
            {
                Entity child = iter.next();
                String metaClassName = child.getUniqueName().getMetaclass();

                Diagnostic.print("\tProcessing class child "+metaClassName+" "+child.getPropertyValue("$name"));
                if("Generalization Link".Equals(metaClassName) || "Implementation Link".Equals(metaClassName))
                {
                    classifiers.addElement(child);
                }
                else if("Dependency Link".Equals(metaClassName))
                {
                    // Dependency links go into the instance field rather than the local vector, so
                    // they are written after the class end tag.
                    this.associations.addElement(child);
                }
                else if(CLASS.Equals(metaClassName))
                {
                    // Nested classes get their own XMIClass writer and are written recursively
                    // inside Namespace.ownedElement.
                    nestedClasses.addElement(new XMIClass(myWriter, child, myDiagram));
                }
                else if ("Extension Point".Equals(metaClassName))
                {
                    extensionPoints.addElement(new XMIExtensionPoint(myWriter, child));
                }
                else
                {
                    // Any child whose metaclass matches none of the tests above is written under
                    // Classifier.feature.
                    ownedElements.addElement(child);
                }
            }

            int size;
            Object obj;
            if(!ownedElements.isEmpty())
            {
                myWriter.writeStartTag("UML", "Classifier.feature", true);
                for(size = 0; size < ownedElements.size(); size++)
                {
                    //  Memo: I won't check if the filter the child is not discardable with the filter since this elements are the utmost important for RWE        
                    Entity child = (Entity)ownedElements.elementAt(size);
                    XMIElement associationXMI = null;
                    String childMetaClassName = child.getUniqueName().getMetaclass();
                    // These link kinds are written with the false flag and their returned writer
                    // is saved for deferred output; any other child is written here directly as a
                    // feature.
                    if ("Association Link".Equals(childMetaClassName)
                        || "Aggregates Link".Equals(childMetaClassName)
                        || "Extends Link".Equals(childMetaClassName)
                        || "Communicates Link".Equals(childMetaClassName)
                        || "Includes Link".Equals(childMetaClassName))
                    {
                        associationXMI = ElementWriter.writeElement(myWriter, child, myDiagram, false);
                        if (associationXMI!=null)
                            associations.addElement(associationXMI);
                    }
                    else
                    {
                        ElementWriter.writeElement(myWriter, child, myDiagram);
                    }
                }
                myWriter.writeEndTag("UML", "Classifier.feature");
            }
            
            // Dependency links also cause this block to be opened, although they are written after
            // the class by writeXMI11Element.
            if(!classifiers.isEmpty() || !nestedClasses.isEmpty() || !this.associations.isEmpty())
            {
                myWriter.writeStartTag("UML", "Namespace.ownedElement", true);
                for(int i=0; i<nestedClasses.size(); i++)
                {
                    if (nestedClasses.elementAt(i) is XMIElement)
                        ((XMIElement)nestedClasses.elementAt(i)).writeXMI11Element();
                }
                for(size = 0; size < classifiers.size(); size++)
                {
                    obj = classifiers.elementAt(size);
                    ElementWriter.writeElement(myWriter, (Entity)obj, myDiagram);
                }
                myWriter.writeEndTag("UML", "Namespace.ownedElement");
            }

            // Extension points of a use case go into their own UseCase.extensionPoint block.
            if (!extensionPoints.isEmpty())
            {
                myWriter.writeStartTag("UML", USECASE_EXTENSIONPOINT, true);
                for (int i=0;i<extensionPoints.size();i++)
                {
                    ((XMIElement)extensionPoints.elementAt(i)).writeXMI11Element();
                }
                myWriter.writeEndTag("UML", USECASE_EXTENSIONPOINT);
            }

            // For example, a class with one attribute and one Association Link writes both under
            // Classifier.feature and returns an enumeration holding the single association writer.
            return associations.elements();
        }

        public override bool isRoseCompatible()
        {
            // Every element counts as compatible unless the export is Rose-specific.
            if (!XMI11Export.isRoseSpecificExport())
                return true;

            bool isCompliant = true;

            // The diagram metaclass stays null when there is no diagram or no physical diagram,
            // and then both checks below pass.
            String diaMetaClass = null;
            if (myDiagram!=null)
            {
                Entity physicalDiagram = myDiagram.getPhysicalDiagram();
                if (physicalDiagram!=null)
                    diaMetaClass = physicalDiagram.getUniqueName().getMetaclass();
            }
            // Actors are compliant only on a Use Case Diagram and interfaces only on a Component
            // Diagram; an Interface on a "Class Diagram", for example, returns false.
            if (ACTOR.Equals(myName) && diaMetaClass!=null && !"Use Case Diagram".Equals(diaMetaClass))
                isCompliant = false;
            if (INTERFACE.Equals(myElement.getUniqueName().getMetaclass()) && diaMetaClass!=null && !diaMetaClass.Equals("Component Diagram"))
                isCompliant = false;

            if (!isCompliant)
            {
                // An incompatible element is recorded against its physical diagram when there is
                // one, and also against null.
                if (myDiagram!=null)
                    XMI11Export.addIncompatibleElement(myElement, myDiagram.getPhysicalDiagram());
                XMI11Export.addIncompatibleElement(myElement, null);
            }

            return isCompliant;
        }
        #endregion

        /**
         * Writes the TaggedValue for invariants
         */
        public virtual void writeInvariants() //throws IOException
        {
            // Invariants are exported as a tagged value named "invariants" attached to this
            // class's id.
            XMI11Export.addTaggedValue(myElement, myWriter, myID, "invariants");
        }

        public virtual void writeClassType() //throws Exception
        {
            // only write information necessary for the metalevel already not covered 
            // by XMI11 (mainly, ROSE'ish dialect)

            String metaClassName = myElement.getUniqueName().getMetaclass();
            
            // The first match wins, so the metaclass tests come before the property tests; a
            // Struct that also has $exception gets "structure".
            if ("Enum".Equals(metaClassName))
            {
                myStereotype = new XMIStereotype(myWriter, "enum", CLASS, myID);
            }
            else if ("Struct".Equals(metaClassName))
            {
                myStereotype = new XMIStereotype(myWriter, "structure", CLASS, myID);
            }
            else if("Delegate".Equals(metaClassName))
            {
                myStereotype = new XMIStereotype(myWriter, "delegate", CLASS, myID);
            }
            else if(myElement.hasProperty("$union") || myElement.hasProperty("union")) 
            {
                myStereotype = new XMIStereotype(myWriter, "union", CLASS, myID);
            }
            else if (myElement.hasProperty("$valuetype")) 
            {
                myStereotype = new XMIStereotype(myWriter, "valuetype", CLASS, myID);
            }
            else if (myElement.hasProperty("$exception"))
            {
                myStereotype = new XMIStereotype(myWriter, "exception", CLASS, myID);
            }
            // Any non-null myStereotype, including one set before this method ran, is registered
            // and marks the stereotype as already handled.
            if (myStereotype!=null)
            {
                XMI11Export.addStereotype(myStereotype);
                stereotypeProcessed = true;                
            }
        }
        
        /**
         * Keeps the stereotype writeClassType chose for the kind of the class; any other class
         * writes the one it bears.
         */
        public override void addStereotype()
        {
            // stereotypeProcessed is set only by writeClassType, so the base method still runs for
            // an element that has not been through it.
            if (!stereotypeProcessed)
                base.addStereotype();
        }

        // throws XMIException
        public virtual Entity createSpecificClass(Entity parent, String classType)
        {   
            // The kinds writeClassType marks with a stereotype; for any other stereotype the
            // caller keeps the current element.
            String metaclass = null;
            // Only three of the stereotypes that writeClassType writes map back to a metaclass;
            // union, valuetype and exception return null.
            if (XMIStereotype.STEREOTYPE_ENUM.Equals(classType))
                metaclass = "Enum";
            else if (XMIStereotype.STEREOTYPE_STRUCT.Equals(classType))
                metaclass = "Struct";
            else if (XMIStereotype.STEREOTYPE_DELEGATE.Equals(classType))
                metaclass = "Delegate";
            // A null parent also gives null, without an error.
            if (metaclass == null || parent == null)
                return null;
            // When the container refuses the child kind, an XMIException is thrown naming the
            // metaclass and the parent's unique name and $name.
            if (!((Container)parent).canCreateChildEntity(metaclass, null))
                throw new XMIException("xmi.import.error.cannot.create.in", metaclass,
                    parent.getUniqueName().ToString(), parent.getPropertyValue("$name"));
            Entity element = ((Container)parent).createChildEntity(metaclass, null);
            // The reference to the new child is kept in parentRef so that setProperty can register
            // it under myID.
            if (parent is ReferenceCollection && element != null)
                parentRef = ((ReferenceCollection)parent).findReference(element.getUniqueName().getID());
            Diagnostic.print(metaclass + " created for " + myName);
            return element;
        }
    }
}
