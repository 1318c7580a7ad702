namespace Elrevia.Together.XMIExchange.elements
{
    using System;
    using System.Text;
    using Elrevia.Together.OpenAPI3.Model.Elements;
    using Elrevia.Together.OpenAPI3.Model.Enums;
    using Elrevia.Together.XMIExchange.util;
    using Rectangle = java.awt.Rectangle;
    using StringBuffer = java.lang.StringBuffer;

    /// <summary>
    /// This class represents a Diagram element of XMI.
    /// </summary>
    public partial class XMIDiagram : XMIAbstractElement
    {
        /// <summary>
        /// Provides the tag name of the diagram element.
        /// </summary>
        public const String DIAGRAM = "Diagram";

        /// <summary>
        /// Provides the tag name used to write out the owner of a given diagram.
        /// </summary>
        public const String DIAGRAM_OWNER = DIAGRAM + ".owner";

        /// <summary>
        /// Provides the tag name used to write out the elements of a given diagram.
        /// </summary>
        public const String DIAGRAM_ELEMENT = DIAGRAM + ".element";

        /// <summary>
        /// Provides the module diagram name.
        /// </summary>
        public const String NAME_MODULEDIAGRAM = "ModuleDiagram";

        /// <summary>
        /// Provides the Collaboration Diagram type name.
        /// </summary>
        public const String TYPE_COLLABORATIONDIAGRAM = "CollaborationDiagram";

        /// <summary>
        /// Provides the Sequence Diagram type name.
        /// </summary>
        public const String TYPE_SEQUENCEDIAGRAM = "SequenceDiagram";

        /// <summary>
        /// Provides the name of the diagram type attribute.
        /// </summary>
        public const String DIAGRAMTYPE = "diagramType";

        /// <summary>
        /// Provides the name of the tool name attribute.
        /// </summary>
        public const String TOOLNAME = "toolName";

        /// <summary>
        /// Provides the name of the style attribute.
        /// </summary>
        public const String STYLE = "style";

        /// <summary>
        /// Provides the name of the Use Case default diagram name.
        /// </summary>
        public const String USECASE_VIEW = "Use Case View";

        /// <summary>
        /// Provides the default use case model name.
        /// </summary>
        public const String USECASEMODEL = "useCaseModel";

        /// <summary>
        /// The diagram of the model.
        /// </summary>
        public Entity myRwiDiagram = null;

        /// <summary>
        /// The name of the diagram.
        /// </summary>
        public String myDiagramName = null;

        /// <summary>
        /// The type of the diagram.
        /// </summary>
        public String myDiagramType = null;

        /// <summary>
        /// The messages of the diagram.
        /// </summary>
        public XMIElementCollector myMessageCollector = null;

        /// <summary>
        /// The dependencies of the diagram.
        /// </summary>
        public ElementCollector myDependencyCollector = null;

        /// <summary>
        /// The element views shown on the diagram.
        /// </summary>
        public XMIElementCollector myElementViewCollector = null;

        /// <summary>
        /// Whether the diagram has already been exported.
        /// </summary>
        public bool myExported;

        /// <summary>
        /// The id of the owner of the diagram.
        /// </summary>
        public String myOwnerID = null;

        /// <summary>
        /// Holds the x from the most recent restorePositions call. This is shared by every instance
        /// and every caller, and it is overwritten on each call.
        /// </summary>
        private static int restoredX;

        /// <summary>
        /// Holds the y from the most recent restorePositions call. It is shared static state, like
        /// restoredX.
        /// </summary>
        private static int restoredY;

        /// <summary>
        /// Holds the width from the most recent restorePositions call. The static width() method
        /// returns this value.
        /// </summary>
        private static int restoredWidth;

        /// <summary>
        /// Holds the height from the most recent restorePositions call. The static height() method
        /// returns this value.
        /// </summary>
        private static int restoredHeight;

        public XMIDiagram() : 
                base()
        {
        }

        /// <summary>
        /// Builds the export view of one diagram. It registers the diagram the first time it is
        /// seen, takes its owner id and collects every element shown on it, including nested ones.
        /// </summary>
        public XMIDiagram(XMLWriter writer, Entity diagram, String type)
            : 
                base(writer)
        {
            myRwiDiagram = diagram;
            // A null diagram leaves the name and type unset. The later casts on diagram and
            // myRwiDiagram still run, though.
            if (myRwiDiagram != null)
            {
                myDiagramName = ((PropertyMap)myRwiDiagram).getPropertyValue("$name");
                myDiagramType = ((Element)myRwiDiagram).getUniqueName().getMetaclass();
            }
            myMessageCollector = new XMIElementCollector();
            myDependencyCollector = new ElementCollectorImpl(true);
            myElementViewCollector = new XMIElementCollector(true);
            // The id must be obtained before the exported checks, because addExportedElement below
            // records the diagram under this id.
            myID = XMI11Export.getElementID(myRwiDiagram);
            Diagnostic.print(new StringBuffer().append("DiagramConstructor ").append(myDiagramType).append(" ").
                append(myDiagramName).append(" ").append(myID).ToString());
            // The diagram is registered only once. A second XMIDiagram for the same diagram is
            // marked exported, and writeXMI11Diagram then writes nothing for it.
            if (XMI11Export.isExportedType(myRwiDiagram) && !XMI11Export.isExportedDiagram(myRwiDiagram) && !
                XMI11Export.isExported(myRwiDiagram))
            {
                Diagnostic.print("\tNOT EXPORTED");
                myExported = false;
                XMI11Export.addDiagram(this);
                XMI11Export.addExportedElement(myRwiDiagram, myID);
                XMI11Export.addExportedDiagram(myRwiDiagram);
            }
            else
            {
                Diagnostic.print("\tALREADY EXPORTED");
                myExported = true;
            }
            // An empty type keeps the metaclass name read from the diagram. Any other value
            // replaces it.
            if (!"".Equals(type))
            {
                setDiagramType(type);
            }
            myOwnerID = XMI11Export.getElementID(((Element)diagram).getParent());
            // The diagram's top-level references are walked recursively by collectElements.
            ReferenceEnumeration references = ((Reference)((ReferenceCollection)myRwiDiagram)).references();
            collectElements(references);
        }

        /// <summary>
        /// Returns the value of object property myRwiDiagram (Entity)
        /// </summary>
        /// <returns>The value of myRwiDiagram.</returns>
        public virtual Entity getPhysicalDiagram()
        {
            Entity __retValue = this.myRwiDiagram;
            return __retValue;
        }

        /// <summary>
        /// Adds one element of the view diagram.
        /// </summary>
        /// <param name="element">element.</param>
        /// <param name="id">id.</param>
        /// <param name="reference">reference.</param>
        public virtual void addElementView(Entity element, String id, Reference reference)
        {
            XMIDiagramElement xmiDiagramElement = new XMIDiagramElement(myWriter, element, this.myRwiDiagram, id, 
                reference);
            myElementViewCollector.addXMIElement(xmiDiagramElement);
        }

        /// <summary>
        /// Returns the value of object property myDiagramName (String)
        /// </summary>
        /// <returns>The value of myDiagramName.</returns>
        public virtual String getDiagramName()
        {
            String __retValue = this.myDiagramName;
            return __retValue;
        }

        /// <summary>
        /// Returns the value of object property myDiagramType (String)
        /// </summary>
        /// <returns>The value of myDiagramType.</returns>
        public virtual String getDiagramType()
        {
            String __retValue = this.myDiagramType;
            return __retValue;
        }

        /// <summary>
        /// Sets the value of object myDiagramType (String) property.
        /// </summary>
        /// <param name="type">The new value for myDiagramType (diagram type).</param>
        public virtual void setDiagramType(String type)
        {
            this.myDiagramType = type;
        }

        /// <summary>
        /// Adds a message to the diagram.
        /// </summary>
        /// <param name="message">message.</param>
        public virtual void addMessage(XMIMessage message)
        {
            myMessageCollector.addXMIElement(message);
        }

        /// <summary>
        /// Adds one element of the dependency diagram.
        /// </summary>
        /// <param name="dependency">dependency.</param>
        public virtual void addDependency(Entity dependency)
        {
            myDependencyCollector.addElement(dependency);
        }

        /// <summary>
        /// Returns the value of object property myMessageCollector (ElementCollector)
        /// </summary>
        /// <returns>The value of myMessageCollector.</returns>
        public virtual ElementCollector getMessages()
        {
            ElementCollector __retValue = this.myMessageCollector;
            return __retValue;
        }

        /// <summary>
        /// Sets the value of object myOwnerID (String) property.
        /// </summary>
        /// <param name="ownerID">The new value for myOwnerID (owner id).</param>
        public virtual void setOwner(String ownerID)
        {
            myOwnerID = ownerID;
        }

        /// <summary>
        /// Sets the owner and creates the diagram during the first import pass.
        /// </summary>
        /// <param name="idref">id of the owner.</param>
        public override void setReference(String idref)
        {
            // Import sets the owner more than once. Only the first pass creates the model diagram,
            // so later passes do not create duplicates.
            if (XMI11Import.getPass() == 1)
            {
                setOwner(idref);
                createRwiDiagram();
            }
        }

        /// <summary>
        /// Returns the value of object property myOwnerID (String)
        /// </summary>
        /// <returns>The value of myOwnerID.</returns>
        public virtual String getOwner()
        {
            String __retValue = this.myOwnerID;
            return __retValue;
        }

        /// <summary>
        /// Sets an imported property of the diagram.
        /// </summary>
        /// <param name="name">property name.</param>
        /// <param name="value">property value.</param>
        /// <returns>The diagram of the model.</returns>
        /// <exception cref="Elrevia.Together.XMIExchange.util.XMIException">if the name or value is missing.</exception>
        public override Entity setProperty(String name, String value)
        {
            // A null or empty name, or a null value, is rejected. An empty value for a known name
            // is accepted, except for xmi.id.
            if (name == null || name.Length == 0 || value == null)
            {
                throw new XMIException("xmi.import.error.cannot.set.name", value);
            }
            else if ("xmi.id".Equals(name) && value.Length != 0)
            {
                myID = value;
            }
            else if ("name".Equals(name))
            {
                myDiagramName = value;
            }
            else if (DIAGRAMTYPE.Equals(name))
            {
                myDiagramType = value;
            }
            else if ("owner".Equals(name))
            {
                // The owner arrives as an idref. During the first import pass it triggers creation
                // of the diagram.
                setReference(value);
            }
            // Unknown property names are ignored. The result is the model diagram, which stays
            // null until creation has happened.
            Entity __retValue = myRwiDiagram;
            return __retValue;
        }

        /// <summary>
        /// Gets the bounds of a given reference and returns it as a Rectangle.
        /// </summary>
        /// <param name="reference"></param>
        /// <returns>Rectangle, or null if there are no bounds.</returns>
        private static Rectangle getBounds(Reference reference)
        {
            String bounds = ((PropertyMap)reference).getPropertyValue("bounds");
            Rectangle result = parseBounds(bounds);
            return result;
        }

        /// <summary>
        /// Convert the position of a given element into a string that represents the element's
        /// postion on a given diagram.
        /// </summary>
        /// <param name="rwiElement"></param>
        /// <param name="rwiDiagram"></param>
        /// <returns></returns>
        public static String convertPositions(Reference rwiElement, Entity rwiDiagram)
        {
            int width;
            int height;

            if ((rwiElement == null) || (rwiDiagram == null))
            {
                return null;
            }

            Rectangle bounds = getBounds(rwiElement);
            if (bounds == null)
            {
                return null;
            }
            int x = bounds.x;
            int y = bounds.y;
            width = bounds.width;
            height = bounds.height;

            // add the offsets of the (possibly nested) parent elements
            for (Reference parent = rwiElement.getParentReference(); !(parent is ReferenceCollection
                );parent = parent.getParentReference())
            {
                bounds = getBounds(parent);
                if (bounds != null)
                {
                    x += bounds.x;
                    y += bounds.y;
                }
            }

            // width/2 and height/2 use integer division. An odd size therefore rounds the centre
            // down before it is scaled.
            String tempString = (new StringBuilder()).Append((x + (width / 2)) * 
                3).Append(",").Append((y + (height / 2)) * 3).Append(",").Append(width * 3).
                Append(",").Append(height * 3).Append(",").ToString();

            Diagnostic.print((new StringBuilder()).Append("Save Positions: x=").Append(x).Append(", y=").
                Append(y).Append(", w=").Append(width).Append(", h=").Append(height).Append(", string=")
                .Append(tempString).ToString());
            return tempString;
        }

        /// <summary>
        /// Read bounds and size from a string.
        /// </summary>
        /// <param name="str">string that encapsulates position and size.</param>
        /// <returns></returns>
        private static Rectangle parseBounds(String str)
        {
            if (str == null || str.Length == 0)
            {
                return null;
            }
            str = str.Trim();
            // discard extra leading or trailing characters
            // don't believe the Strtok is bulletproof
            StringBuilder buf = new StringBuilder(str);
            StringBuilder rev = new StringBuilder();
            // Keeps only digits and commas. Spaces, brackets and minus signs are all dropped, so
            // every value read is non-negative.
            for (int i = 0; (i < buf.Length); i++)
            {
                if (Char.IsDigit(buf[i]) || buf[i] == ',')
                    rev.Append(buf[i]);
            }
            str = rev.ToString();

            // StringTokenizer skips empty tokens. A trailing comma or doubled commas therefore do
            // not shift the four values.
            java.util.StringTokenizer tokens = new java.util.StringTokenizer(str, ",");
            int x = Int32.Parse(tokens.nextToken());
            int y = Int32.Parse(tokens.nextToken());
            int width = Int32.Parse(tokens.nextToken());
            int height = Int32.Parse(tokens.nextToken());
            return new Rectangle(x, y, width, height);
        }

        /// <summary>
        /// Restores the bounds of a reference from a position string.
        /// </summary>
        /// <param name="positions">string that encapsulates position and size.</param>
        /// <param name="reference">reference whose bounds are set.</param>
        public static void restorePositions(String positions, Reference reference)
        {
            Rectangle bounds = parseBounds(positions);
            if (bounds == null)
            {
                return;
            }
            int x_ = bounds.x;
            int y_ = bounds.y;
            int width_ = bounds.width;
            int height_ = bounds.height;

            // Integer division is used here. A value not produced by convertPositions may not come
            // back as the original, for example when it is not a multiple of 3.
            XMIDiagram.restoredX = (x_ - (width_ / 2)) / 3;
            XMIDiagram.restoredY = (y_ - (height_ / 2)) / 3;
            XMIDiagram.restoredWidth = width_ / 3;
            XMIDiagram.restoredHeight = height_ / 3;

            // subtract the offsets of the (possibly nested) parent elements
            for (Reference parent = reference.getParentReference(); !(parent is ReferenceCollection
                );parent = parent.getParentReference())
            {
                bounds = getBounds(parent);
                if (bounds != null)
                {
                    XMIDiagram.restoredX -= bounds.x;
                    XMIDiagram.restoredY -= bounds.y;
                }
            }
            ((PropertyMap)reference).setPropertyValue("bounds", formatBounds(XMIDiagram.restoredX, XMIDiagram.restoredY, 
                XMIDiagram.restoredWidth, XMIDiagram.restoredHeight));
            ((PropertyMap)reference).setPropertyValue("UserSize", BooleanUtil.toPropertyValue(true));
            Diagnostic.print(new StringBuilder().Append("restorePositions: ").Append(XMIDiagram.restoredX).
                Append(",").Append(XMIDiagram.restoredY).Append(",").Append(XMIDiagram.restoredWidth).Append(",").Append(XMIDiagram.
                restoredHeight).ToString());
        }

        /// <summary>
        /// Produces "x,y,w,h" with no trailing comma. This is the form written to the bounds
        /// property.
        /// </summary>
        private static String formatBounds(int x, int y, int w, int h)
        {
            StringBuilder buffer = new StringBuilder();
            buffer.Append(x + ",");
            buffer.Append(y + ",");
            buffer.Append(w + ",");
            buffer.Append(h);
            String __retValue = buffer.ToString();
            return __retValue;
        }

        /// <summary>
        /// Creates an RWI diagram according to the type.
        /// </summary>
        public virtual Entity createRwiDiagram()
        {
            Diagnostic.print(new StringBuffer().append("Creating diagram ").append(this.myDiagramName).
                append(" ").append(this.myDiagramType).ToString());
            bool setName = true;
            // this owner can be package, project, or Class
            Entity owner = XMI11Import.getElement(getOwner());
            // The project is the fallback owner when no package or project owner can be resolved.
            Entity project = InterchangeUtils.getImportData().getProject();

            // must determine the diagram owner
            if (owner != null && "Package".Equals(((Element)owner).getUniqueName().getMetaclass()))
            {
                // use owner element
                project = owner;
            }
            else
            {
                // owner may be another xmi element (Class)
                XMIElement ownerElement = XMI11Import.getXMIElement(getOwner());
                // If the owner is another imported element, such as a Class, the element's parent
                // is used. That parent becomes the owner only if it is a Package or Project.
                if (ownerElement != null)
                {
                    owner = ((XMIAbstractElement)ownerElement).getParent();
                }
                if (owner != null)
                {
                    if ("Package".Equals(((Element)owner).getUniqueName().getMetaclass()) || "Project".Equals(((Element)owner)
                        .getUniqueName().getMetaclass()))
                    {
                        project = owner;
                    }
                }
                if (owner == null)
                {
                    // owner is not recognized, use project
                    project = InterchangeUtils.getImportData().getProject();
                }
            }

            if ("ClassDiagram".Equals(this.myDiagramType))
            {
                // When the owner's name matches the diagram name, the owner's default diagram is
                // reused instead of creating one. Renaming is then skipped so the owner's diagram
                // keeps its name.
                System.String className = ((PropertyMap)project).getPropertyValue("$name");
                // when the diagram name is the same as the class name
                if (className.Equals(this.myDiagramName))
                {
                    // should not create diagram
                    Diagnostic.print("ClassDiagram should not be created");
                    // A reused default diagram is never renamed, because setName is false.
                    myRwiDiagram = XMI11Import.getDefaultReferenceCollection(project);
                    setName = false;
                    Diagnostic.print(new StringBuffer().append("Default diagram1: ").append(myRwiDiagram).
                        append(" : ").append(this.myRwiDiagram != null ? ((PropertyMap)myRwiDiagram).getPropertyValue("$name") : "").ToString());
                }
                else
                {
                    myRwiDiagram = XMI11Import.createRwiDiagram(project, "Class Diagram");
                }
            }
            else if ("PackageDiagram".Equals(this.myDiagramType))
            {
                // logical package
                // should not create diagram, rather get the default diagram
                myRwiDiagram = XMI11Import.getDefaultReferenceCollection(project);
                setName = false;
                Diagnostic.print(new StringBuffer().append("Default diagram2: ").append(myRwiDiagram).
                    append(" : ").append(this.myRwiDiagram != null ? ((PropertyMap)myRwiDiagram).getPropertyValue("$name") : "").ToString());
            }
            else if ("UseCaseDiagram".Equals(this.myDiagramType))
            {
                myRwiDiagram = XMI11Import.createRwiDiagram(project, "Use Case Diagram");
            }
            else if (TYPE_SEQUENCEDIAGRAM.Equals(this.myDiagramType))
            {
                // Sequence and collaboration diagrams share one model kind. They are told apart
                // only by the ViewType property.
                myRwiDiagram = XMI11Import.createRwiDiagram(project, "Interaction Diagram");
                if (myRwiDiagram != null)
                {
                    ((PropertyMap)myRwiDiagram).setPropertyValue("ViewType", "Sequence"
                        );
                }
            }
            else if (TYPE_COLLABORATIONDIAGRAM.Equals(this.myDiagramType))
            {
                myRwiDiagram = XMI11Import.createRwiDiagram(project, "Interaction Diagram");
                if (myRwiDiagram != null)
                {
                    ((PropertyMap)myRwiDiagram).setPropertyValue("ViewType", 
                        "Collaboration");
                }
            }
            else if ("StateDiagram".Equals(this.myDiagramType))
            {
                myRwiDiagram = XMI11Import.createRwiDiagram(project, "State Diagram");
            }
            else if ("ActivityDiagram".Equals(this.myDiagramType))
            {
                myRwiDiagram = XMI11Import.createRwiDiagram(project, "Activity Diagram");
            }
            else if (NAME_MODULEDIAGRAM.Equals(this.myDiagramType))
            {
                myRwiDiagram = XMI11Import.createRwiDiagram(project, "Component Diagram");
            }
            else if ("DeploymentDiagram".Equals(this.myDiagramType))
            {
                myRwiDiagram = XMI11Import.createRwiDiagram(project, "Deployment Diagram");
            }
            else
            {
                myRwiDiagram = null;
            }

            if (myRwiDiagram != null)
            {
                Diagnostic.print(new StringBuffer().append("Diagram (").append(this.myID).append(") ").
                    append(((Element)myRwiDiagram).getUniqueName().getMetaclass()).append(" created ").ToString());
                // Registering the diagram under myID lets element views and later passes find it
                // by its XMI id.
                XMI11Import.addElement(myID, myRwiDiagram);
            }
            else
            {
                Diagnostic.print("Failed to create Diagram ");
            }

            // set the diagram name unless a default diagram has been reused
            if (setName && myRwiDiagram != null && myDiagramName != null && myDiagramName.Length != 0)
            {
                Diagnostic.print(new StringBuffer().append("Setting name ").append(this.myDiagramName).
                    append(" for ").append(((Element)myRwiDiagram).getUniqueName().getName()).ToString());
                if (((PropertyMap)myRwiDiagram).canSetPropertyValue("$name", myDiagramName))
                {
                    Property propName = ((PropertyMap)myRwiDiagram).setPropertyValue("$name", myDiagramName);
                    Diagnostic.print(new StringBuffer().
                        append("new name in property ")
                            .append(propName.getValue()).ToString());
                    Diagnostic.print(new StringBuffer().
                        append("new name ")
                            .append(((Element)myRwiDiagram).getUniqueName().getName()).ToString());
                }
                else
                {
                    Diagnostic.print(new StringBuffer().
                        append("canSetPropertyValue(name) == false, isDeleted() == ")
                            .append(((Element)myRwiDiagram).isDeleted()).ToString());
                }
            }
            Entity __retValue = myRwiDiagram;
            return __retValue;
        }

        /// <summary>
        /// Writes nothing; diagrams are written by writeXMI11Diagram.
        /// </summary>
        /// <exception cref="System.Exception"></exception>
        public override void writeXMI11Element()
        {
        }

        /// <summary>
        /// True only for a non-null entity whose metaclass is Package. Null gives false.
        /// </summary>
        public static bool isPackageDefaultDiagram(Entity rwiDiagram)
        {
            bool result;
            if (rwiDiagram == null)
            {
                result = false;
            }
            else
            {
                if ("Package".Equals(((Element)rwiDiagram).getUniqueName().getMetaclass()
                    ))
                {
                    result = true;
                }
                else
                {
                    result = false;
                }
            }
            return result;
        }

        /// <summary>
        /// Writes the diagram as an XMI 1.1 UML:Diagram element.
        /// </summary>
        /// <exception cref="System.Exception"></exception>
        public virtual void writeXMI11Diagram()
        {
            if (myExported)
            {
                // do not export exported diagrams
                return;
            }

            String metaclassName = ((Element)myRwiDiagram).getUniqueName().getMetaclass();

            // A Rose-specific export only logs a warning for deployment diagrams. The diagram is
            // still written.
            if (XMI11Export.isRoseSpecificExport() && "Deployment Diagram".Equals(
                metaclassName))
            {
                Diagnostic.printError(XMIInterchangeMessages.getFormattedString(
                    "xmi.export.warning.element.unsupported", metaclassName, myDiagramName)
                    , null, null);
            }

            myWriter.writeStartTag("UML", DIAGRAM);
            myWriter.writeAttribute("xmi.id", myID);
            myWriter.writeAttribute("name", myDiagramName, true);
            myWriter.writeAttribute(TOOLNAME, "Rational Rose 98");
            myWriter.writeAttribute(DIAGRAMTYPE, InterchangeUtils.convertConstants(myRwiDiagram
                ));
            myWriter.writeAttribute(STYLE, "");
            myWriter.writeCloseBrasket();
            myWriter.writeStartTag("UML", DIAGRAM_OWNER, true);
            myWriter.writeStartTag("Foundation.Core.ModelElement");
            // not all of the diagrams have a valid owner (e.g. Use Case)
            if (myOwnerID == null || myOwnerID.Length == 0)
            {
                myOwnerID = XMI11Export.getMainModelID();
            }
            myWriter.writeAttribute("xmi.idref", myOwnerID);
            myWriter.writeCloseBrasket(true);
            myWriter.writeEndTag("UML", DIAGRAM_OWNER);
            myWriter.writeStartTag("UML", DIAGRAM_ELEMENT, true);
            // write the elements that are on the diagram
            myElementViewCollector.write(myWriter);
            myWriter.writeEndTag("UML", DIAGRAM_ELEMENT);
            myWriter.writeEndTag("UML", DIAGRAM);
        }

        /// <summary>
        /// A package diagram is written under its parent package's id. Without a parent, the
        /// diagram's own id is used.
        /// </summary>
        private System.String getViewElementID(Entity element)
        {
            String id = XMI11Export.getElementID(element);
            String metaclassName = ((Element)element).getUniqueName().getMetaclass();
            // if package diagram, write-out the package 
            // instead of the package diagram (i.e. Package)
            if ("Package Diagram".Equals(metaclassName))
            {
                Entity parent = ((Element)element).getParent();
                if (parent != null)
                {
                    id = XMI11Export.getElementID(parent);
                }
            }
            System.String __retValue = id;
            return __retValue;
        }

        /// <summary>
        /// Collects the element views of the given references and their nested references.
        /// </summary>
        public virtual void collectElements(ReferenceEnumeration references)
        {
            XMIDiagram d = this;
            String metaclassName;
            Entity element = null;
            while (((Enumeration)references).hasMoreElements())
            {
                Reference reference = references.next();
                element = reference.getEntity();
                if (element == null)
                {
                    // skip
                    continue;
                }
                if (((Element)element).isDeleted())
                {
                    // check if the element has been deleted since the Diagram has been collected
                    // for a given model (between several uses of the XMIExport, for instance)
                    continue;
                }
                metaclassName = ((Element)element).getUniqueName().getMetaclass();
                String id = null;
                // check if previously exported
                if (XMI11Export.hasElementID(element))
                {
                    // Reference collections with an id are added only for a TCC-specific export or
                    // for package diagrams. Other collections are passed over, but their children
                    // are still visited.
                    if (element is ReferenceCollection)
                    {
                        // reference collections are handled only when profile-specific
                        // or when they are package diagrams
                        if (XMI11Export.isTCCSpecificExport() || "Package Diagram".Equals(metaclassName))
                        {
                            // package diagram id that is replaced by parent package is only saved
                            // in model extension
                            id = d.getViewElementID(element);
                            addElementView(element, id, reference);
                        }
                    }
                    else
                    {
                        // every element on a diagram should have a model element id
                        id = XMI11Export.getElementID(element);
                        addElementView(element, id, reference);
                    }
                }
                else if (XMI11Export.hasModelID(element))
                {
                    id = XMI11Export.getModelID(element);
                    addElementView(element, id, reference);
                }
                else if (XMI11Export.hasDiagramElementID(element))
                {
                    id = XMI11Export.getDiagramElementID(element);
                    addElementView(element, id, reference);
                }
                else
                {
                    // package diagram id that is replaced by parent package is only saved
                    // in model extension
                    // when profile-specific, handle package diagrams
                    if (XMI11Export.isTCCSpecificExport() || "Package Diagram".Equals(metaclassName))
                    {
                        if (element is ReferenceCollection)
                        {
                            // the sub-diagram package uses the diagram element id but does not have it set
                            id = d.getViewElementID(element);
                            addElementView(element, id, reference);
                        }
                    }
                }
                // Recursion follows nesting depth. Children are visited even when the parent
                // itself added no view.
                collectElements(reference.references());
            }
        }

        /// <summary>
        /// Returns the width from the most recent restorePositions call on any instance. It is 0
        /// before the first call.
        /// </summary>
        public static int width()
        {
            int __retValue = restoredWidth;
            return __retValue;
        }

        /// <summary>
        /// Returns the height from the most recent restorePositions call. It is 0 before the first
        /// call.
        /// </summary>
        public static int height()
        {
            int __retValue = restoredHeight;
            return __retValue;
        }
    }
}
