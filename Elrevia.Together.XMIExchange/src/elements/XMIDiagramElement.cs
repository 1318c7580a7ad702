/*
 * Describes one item shown on a diagram for XMI 1.1 exchange, in both directions. On export,
 * writeXMI11Element turns a diagram Reference into a UML:DiagramElement tag carrying an id,
 * geometry, an optional shortcut flag, a style string and a PresentationElement.subject link to
 * the model element. On import, setProperty gathers attribute values into fields, then
 * setReference or setDiagram resolve the subject id to an entity, find or create its reference on
 * the diagram through createReference, and apply the stored geometry and style through
 * setViewProperties. Subjects that cannot be resolved on the first pass are queued with
 * XMI11Import so they can be retried later.
 */
using System;
using java.util;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.XMIExchange;
using Elrevia.Together.XMIExchange.util;
namespace Elrevia.Together.XMIExchange.elements {
    /// <summary>
    /// Presentation element descriptions. </summary>
    public class XMIDiagramElement : XMIElementImpl {

        /// <summary>
        /// XMI tag and attribute names that setProperty matches on import and writeXMI11Element
        /// writes on export.
        /// </summary>
        public const   string DIAGRAMELEMENT = "DiagramElement";
        public const   string PRESENTATIONELEMENT_SUBJECT = "PresentationElement.subject";
        public const   string GEOMETRY = "geometry";
        public const   string SHORTCUT = "shortcut";
        public const   string SUBJECT = "subject";
        public const   string STYLE = "style";
        public const   string DLOOK = "dlook";
        /// <summary>
        /// Preset style strings in the same comma-separated "Key= value," form that getStyleString
        /// builds and restoreReferenceStyle splits.
        /// </summary>
        public const   string STYLE_ASSOCIATION =
             "Association:Font.Blue= 0,Font.Green= 0,Font.Red= 0,Font.FaceName=Arial,Font.Size= 10,Font.Bold=0,Font.Italic=0,Font.Strikethrough=0,Font.Underline=0,LineColor.Blue= 51,LineColor.Green= 0,LineColor.Red= 153,";
        public const   string STYLE_INHERITANCE = "Inheritance";
        public const   string STYLE_TRANSITION = "Transition";
        public const   string STYLE_STATE =
             "FillColor.Blue= 204,FillColor.Green= 255,FillColor.Red= 255,FillColor.Transparent=1,Font.Blue= 0,Font.Green= 0,Font.Red= 0,Font.FaceName=Arial,Font.Size= 10,Font.Bold=0,Font.Italic=0,Font.Strikethrough=0,Font.Underline=0,LineColor.Blue= 51,LineColor.Green= 0,LineColor.Red= 153,";
        public const   string STYLE_CLASS =
             "Font.Blue= 0,Font.Green= 0,Font.Red= 0,Font.FaceName=Arial,Font.Size= 10,Font.Bold=0,Font.Italic=0,Font.Strikethrough=0,Font.Underline=0,LineColor.Blue= 51,LineColor.Green= 0,LineColor.Red= 153,FillColor.Blue= 204,FillColor.Green= 255,FillColor.Red= 255,FillColor.Transparent=1,AutomaticResize=1,ShowAllAttributes=1,ShowAllOperations=1,ShowOperationSignature=0,SuppressAttributes=0,SuppressOperations=0,";
        public const   string STYLE_ROLE = "Role";

        /// <summary>
        /// Id of the model element this diagram item presents; it is written as the xmi.idref of
        /// the subject link.
        /// </summary>
        private string myIdref;
        /// <summary>
        /// Set either from the imported geometry attribute or, on export, from the reference's
        /// positions.
        /// </summary>
        private string myGeometry;   // Position
        private string myStyle;   // Style
        private bool myPositionsSet;
        private Entity myDiagram;
        private Reference myReference;
        private string myLook;   // Look
  	    /// <summary>
  	    /// Import-side shortcut value; myShortcutDefined tells an explicit "false" apart from a
  	    /// missing attribute, which createReference handles differently.
  	    /// </summary>
  	    private bool myShortcut;
  	    private bool myShortcutDefined;
        /// <summary>
        /// Import-time constructor: there is no writer, and the shortcut flags start cleared until
        /// setProperty sees a shortcut attribute.
        /// </summary>
        public XMIDiagramElement( Entity rwiDiagram ) {
            myDiagram = rwiDiagram;
            myShortcut = false;
            myShortcutDefined = false;
        }


        /// <summary>
        /// Constructor </summary>
        /// <param name="element"> DiagramElement (Reference) element </param>
        public XMIDiagramElement( util.XMLWriter writer, Entity element, Entity rwiDiagram, string idref) : base(writer, element) {
            myIdref = idref;
            myDiagram = rwiDiagram;
            myName = DIAGRAMELEMENT;
            // The id comes from XMI11Export for this instance, and getId asks the same method
            // again rather than returning this field.
            myID = XMI11Export.getDiagramElementID(this);
            myPositionsSet = false;
        }
    
        /// <summary>
        /// Constructor </summary>
        /// <param name="element"> DiagramElement (Reference) element </param>
        public XMIDiagramElement( util.XMLWriter writer, Entity element, Entity rwiDiagram, string idref, Reference reference) : base(writer, element) {
            myIdref = idref;
            myDiagram = rwiDiagram;
            myName = DIAGRAMELEMENT;
            myID = XMI11Export.getDiagramElementID(this);
            myPositionsSet = false;
            myReference = reference;
        }
        
        public virtual Entity getElement(){
            return myElement;
        }

        public virtual string getIdref(){
            return myIdref;
        }

        public virtual string getStyle(){
            return myStyle;
        }

        public virtual string getGeometry(){
            return myGeometry;
        }

        /// <exception cref="System.Exception"></exception>
        public override void writeXMI11Element() {
            // Without a reference there is neither a subject nor positions, so nothing is written.
            if (myReference == null) {
                return;
            }
            // The following checks are needed to avoid writing unsupported diagrams.
            if (XMI11Export.isRoseSpecificExport() &&
                !XMI11Export.isReferenceRoseCompatible(myReference))
            {
                return;
            }
            Entity element = myReference.getEntity();
            String  type = element.getUniqueName().getMetaclass();
            if (!myPositionsSet && myReference != null) {
                // Geometry is derived from the reference's positions on the diagram unless it was
                // already set.
                myGeometry = XMIDiagram.convertPositions(myReference, myDiagram);
            }
            myWriter.writeStartTag("UML", myName);
            myWriter.writeAttribute("xmi.id", myID);
            // Geometry is written only when a model element is attached as well.
            if (myGeometry != null && myElement != null) {
                myWriter.writeAttribute(GEOMETRY, myGeometry, true);
            }
            // In TCC-specific exports the shortcut attribute is always present. It is true only
            // when the reference's "Shortcut" property equals bool.TrueString ("True") exactly, so
            // a missing or differently cased value yields false.
            if (XMI11Export.isTCCSpecificExport()) {
                // shortcut export implementation
                String isShortcut = myReference.getPropertyValue("Shortcut");
                Diagnostic.print("Shortcut = " + isShortcut);
                if( bool.TrueString.Equals(isShortcut) ){
                    myWriter.writeAttribute(SHORTCUT,
                        BooleanUtil.toString(true));
                }else{
                    myWriter.writeAttribute(SHORTCUT,
                        BooleanUtil.toString(false));
                }
            }

            // Message links get a style that carries the sequence number. For example,
            // SequenceNumber "3" gives "Message, SQN= 3,", and a missing or empty number gives
            // "Message, SQN= 1,".
            if ("Message Link".Equals(type)) {   //NOI18N
                String seqNumber = element.getPropertyValue("SequenceNumber");
                if (seqNumber == null || seqNumber.Length == 0) {
                    seqNumber = "1";
                }
                myStyle = "Message, SQN= " + seqNumber + ",";
            }
            // Any other element with no style yet gets the default string from getStyleString.
            if (myStyle == null){
                myStyle = getStyleString(myReference);
            }
            // For Rose exports, association and aggregation links get an "Association:" prefix and
            // notes get a "Note:" prefix. The prefixed value is stored back in myStyle, so
            // getStyle returns it afterwards.
            if (myStyle != null) {
                if ("Association Link".Equals(type) || "Aggregates Link".Equals(type)){  //NOI18N
                    if (XMI11Export.isRoseSpecificExport()) {
                        myStyle = "Association:" + myStyle ;
                    }
                }else{
                    if ("Note".Equals(type) && XMI11Export.isRoseSpecificExport()) { //NOI18N
                        myStyle = "Note:" + myStyle ;
                    }
                }
                myWriter.writeAttribute(STYLE, myStyle);
            }
            writeStereotype();
            myWriter.writeCloseBrasket();

            // The subject child links this diagram item to its model element through myIdref.
            myWriter.writeStartTag("UML", PRESENTATIONELEMENT_SUBJECT, true);
            myWriter.writeStartTag("Foundation.Core.ModelElement");
            myWriter.writeAttribute("xmi.idref", myIdref);
            myWriter.writeCloseBrasket(true);
            
            // The comment names the attached element's metaclass and $name; type is overwritten
            // here and is no longer the reference's metaclass.
            if (myElement != null) {
                String name = myElement.getPropertyValue("$name");
                type = myElement.getUniqueName().getMetaclass();
                myWriter.writeComments(
                    type + " " + name, false);
            }
            myWriter.writeEndTag("UML", PRESENTATIONELEMENT_SUBJECT);

            // The Entity2DOM rendering of this instance is written inside the DiagramElement, just
            // before its end tag.
            myWriter.write(new Entity2DOM(this).ToString());

            myWriter.writeEndTag("UML", myName);
        }

        public override string getId() {
            string id = XMI11Export.getDiagramElementID(this);
            return id;
        }

        /// <exception cref="Elrevia.Together.XMIExchange.util.XMIException"></exception>
        public override Entity setProperty(System.String name, System.String value) {
            if (name == null || name.Length == 0 || value == null) {
                throw new XMIException(
                    "xmi.import.error.cannot.set.property",  //NOI18N
                    name);
            }
            // An empty xmi.id is ignored, so the id assigned by the constructor stays in place.
            if ("xmi.id".Equals(name) && value.Length != 0) {   //NOI18N
                myID = value;
            } else if (GEOMETRY.Equals(name)) {
                myGeometry = value;
            } else if (STYLE.Equals(name)) {
                myStyle = value;
            } else if (DLOOK.Equals(name)) {
                myLook = value;
            } else if (SHORTCUT.Equals(name)) {
                // Only the exact text produced by BooleanUtil.toString(true) turns the flag on;
                // any other value leaves it false but still counts as defined.
                myShortcutDefined = true;
                if (BooleanUtil.toString(true).Equals(value)) {
                    myShortcut = true;
                }
            } else if (SUBJECT.Equals(name)) {
                // A subject attribute resolves the referenced element on the diagram straight
                // away, using first-pass rules.
                setDiagram(value, 1);
            }
            return myElement;
        }

        /// <exception cref="Elrevia.Together.XMIExchange.util.XMIException"></exception>
        public override void setReference(System.String idref) {
            if (XMI11Import.getPass() == 1) {
                // An element made with no diagram has nothing to record the idref against.
                if (myDiagram == null) {
                    return;
                }
                XMI11Import.storeReferenceById((ReferenceCollection)myDiagram, idref);
            }else{
                setDiagram(idref, 1);
            }
        }

        /// <summary>
        /// Walks up from the element's parent until it runs out of parents or reaches a Project and
        /// collects the ancestors that are neither Packages nor ReferenceCollections. For example,
        /// an operation inside a class inside a package inside a project yields a list holding just
        /// the class. An element sitting directly in packages yields an empty list.
        /// </summary>
        public static List makeListOfParents(Entity element)
        {
            ArrayList parents = new ArrayList();
            Entity entity = element.getParent();
            // Add new parent until reach Project
            String parentName = (entity != null) ?
                entity.getUniqueName().getMetaclass() : null;
            // The update step re-reads parentName only after entity has moved up, so the Project
            // test always applies to the current entity.
            for(;    (entity != null)
                 && (!"Project".Equals(parentName)); parentName =
                     (entity != null) ? entity.getUniqueName().getMetaclass() :
                                        null) {
                if (!"Package".Equals(parentName) &&  //NOI18N
                    !(entity is ReferenceCollection))
                {
                    parents.add(entity);   
                }
                entity = entity.getParent();
            }
            return parents;
        }


        /// <exception cref="Elrevia.Together.XMIExchange.util.XMIException"></exception>
        public virtual Reference createReference(ReferenceCollection diagram,
                                                        Entity element)
        {
            Diagnostic.print("createReference(" + diagram.getUniqueName().getName()
                + ", " + element.getUniqueName().getName() + ")");

            Date startTime = new Date();

            // Make List of parents
            List parents = makeListOfParents(element);

            Reference reference = 
                findReference(diagram.references(), element);
            
            Diagnostic.print("findReference1 = " + reference);
            
            if (reference == null && parents.size() == 0) {
                Reference property = null;
                property = element.getModel().createReferenceTemplate();
                // An explicit shortcut attribute wins: the Shortcut property is set only when that
                // attribute was true.
                if (myShortcutDefined) {
	                if (myShortcut) {
	                    Diagnostic.print("This is shortcut from TWSE");
	                    property.setPropertyValue("Shortcut", bool.TrueString);
	                }
                }else{
	                // With no attribute, an element other than a Package Diagram is treated as a
	                // shortcut if the import has already created it elsewhere.
	                if (!"Package Diagram".Equals(element.getUniqueName().getMetaclass())) {
	                	if (element is ReferenceCollection) {
	                		Diagnostic.print("Shortcut to DIAGRAM");
	                	}
	                	
		                if (XMI11Import.isElementAlreadyCreated(element)) {
		                    Diagnostic.print("This is shortcut!");
		                    property.setPropertyValue("Shortcut", bool.TrueString);
		                }
	                }
                }
                reference = diagram.addReference(element, property);
                Diagnostic.print("addReference = " + reference);
            }

            Date endTime = new Date();
            XMI11Import.addReferenceTime(endTime.getTime() -
                                                  startTime.getTime());
            
            Diagnostic.print("findReference2 = " + reference);
            
            return reference;
        }

        /// <summary>
        /// Depth-first search that compares entities by identity and also checks each reference's
        /// nested references. It stops at the first match, skips references with no entity, and
        /// returns null when nothing matches.
        /// </summary>
        public static Reference findReference(
            ReferenceEnumeration references, Entity element)
        {
            Diagnostic.print("Search for reference to : "
                             + element.getUniqueName().getName());
            Reference found = null;
            for(; references.hasMoreElements() && found == null;)
            {
                Reference refI = references.next();
                Entity entity = refI.getEntity();
                if (entity == null) {
                    continue;
                }
                Diagnostic.print("Found reference to : " +
                    entity.getUniqueName().getName());

                if (entity == element) {
                    found = refI;
                } else {
                    // A miss in the nested search leaves found null, so the outer loop goes on to
                    // the next sibling.
                    found = findReference(refI.references(), element);
                }
            }
            return found;
        }

    /// <exception cref="Elrevia.Together.XMIExchange.util.XMIException"></exception>
    public virtual Reference setDiagram(System.String idref, int pass) {
        if (myDiagram == null || idref == null) {
            return null;
        }
        Entity entity = XMI11Import.getElement(idref);
        if (entity == null) {
            XMIElementImpl xmie = (XMIElementImpl) XMI11Import.getXMIElement(idref);
            if (xmie != null) {
                entity = xmie.getParent();
            }
        }
        
        if (entity == null && pass == 1) {
            XMI11Import.addEmptyReference(this, idref);
            return null; // second transcribe
        }

        if (entity == null){
            return null; // Entity is null
        }
            
        String type = entity.getUniqueName().getMetaclass();
            
        Reference reference = null;
        reference = createReference((ReferenceCollection)myDiagram, entity);
        if (reference == null && pass == 1) {
            XMI11Import.addEmptyReference(this, idref);
            return null; // second transcribe
        }
        if (reference == null) {
            Diagnostic.print("!!! NULL REFERENCE !!!");
            
            XMIMessage message = XMI11Import.getMessage(idref);
            // When no reference exists, a pending message is attached to the entity itself under
            // this element's id.
            if (message != null) {
                XMI11Import.addMessageReference(entity, myID);
            }
            return null;
        }
        XMIMessage xmiMessage = XMI11Import.getMessage(idref);
        if (xmiMessage != null) {
            XMI11Import.addMessageReference(reference, myID);
        }
        setViewProperties(reference, myGeometry, myStyle, myLook);
        // The reference is registered under this element's xmi.id, so other imported elements can
        // look it up by that id.
        XMI11Import.addReference(myID, reference);
        return reference;
    }

        /// <summary>
        /// Applies imported geometry and style to a reference. A null reference does nothing, and
        /// null or empty values are skipped one by one.
        /// </summary>
        public static void setViewProperties(
            Reference reference, String geometry, String style, String dlook)
        {
            if( reference == null){
                return;
            }
            if (geometry != null && geometry.Length != 0) {
                XMIDiagram.restorePositions( geometry, reference );
            }
            if (style != null && style.Length != 0) {
                restoreReferenceStyle(reference, style);
            }
        }
    
        /// <summary>
        /// Reads colours by token position, not by key. The style is split on commas, and each
        /// token's text after its last '=' is trimmed. Tokens 0-2 are read as font blue, green and
        /// red, and tokens 13-15 as fill blue, green and red.
        /// </summary>
        private static void restoreReferenceStyle(Reference reference, String style) {
            String ColorFontR = null;
            String ColorFontG = null;
            String ColorFontB = null;
            String ColorFillR = null;
            String ColorFillG = null;
            String ColorFillB = null;

            int n = 0;
            StringTokenizer strTok =new StringTokenizer(style, ",");  //NOI18N
            while(strTok.hasMoreElements()){
                String token = strTok.nextToken();
                if (token != null) {
                    // A token with no '=' gives -1 here, so the whole trimmed token becomes the
                    // value.
                    int i = token.LastIndexOf("="); //NOI18N
                    String value = token.Substring(i + 1).Trim();
                    switch(n){
                    case 0:
                        ColorFontB = value;
                        break;
                    case 1:
                        ColorFontG = value;
                        break;
                    case 2:
                        ColorFontR = value;
                        break;
                    case 13:
                        ColorFillB = value;
                        break;
                    case 14:
                        ColorFillG = value;
                        break;
                    case 15:
                        ColorFillR = value;
                        break;
                    }
                }
                // The counter advances for every token, so position alone decides which variable
                // is filled.
                n++;
            }
            // A style with fewer than 16 tokens leaves some colour unset and returns without a
            // result.
            if (ColorFontR == null || ColorFontG == null || ColorFontB == null || 
                ColorFillR == null || ColorFillG == null || ColorFillB == null){
                return;
            }
            String ColorFont1 = ColorFontR + ","     //NOI18N
                                  + ColorFontG + ","    //NOI18N
                                  + ColorFontB;
            String ColorFill1 = ColorFillR + ","     //NOI18N
                                  + ColorFillG + ","    //NOI18N
                                  + ColorFillB;
        }
    

        /// <summary>
        /// Builds the default style: a transparent white fill, a black 10-point Arial font with no
        /// emphasis, and black lines. The result has 16 comma-separated entries and a trailing
        /// comma, matching the layout restoreReferenceStyle reads by position.
        /// </summary>
        private static String getStyleString(Reference element) {
            String ColorFillR = "255";
            String ColorFillG = "255";
            String ColorFillB = "255";
            
            String ColorLineR = "0";
            String ColorLineG = "0";
            String ColorLineB = "0";
            
            String styleString = null;
            styleString =
                   "FillColor.Blue= " + ColorFillB +            //NOI18N
                    ",FillColor.Green= " + ColorFillG +         //NOI18N
                    ",FillColor.Red= " + ColorFillR +           //NOI18N
                    ",FillColor.Transparent=1" +        //NOI18N
                    ",Font.Blue= 0" +                   //NOI18N
                    ",Font.Green= 0" +                  //NOI18N
                    ",Font.Red= 0" +                    //NOI18N
                    ",Font.FaceName=Arial" +            //NOI18N
                    ",Font.Size= 10" +                  //NOI18N
                    ",Font.Bold=0" +                    //NOI18N
                    ",Font.Italic=0" +                  //NOI18N
                    ",Font.Strikethrough=0" +           //NOI18N
                    ",Font.Underline=0" +               //NOI18N
                    ",LineColor.Blue= " + ColorLineB +           //NOI18N
                    ",LineColor.Green= " + ColorLineG +            //NOI18N
                    ",LineColor.Red= " + ColorLineR +            //NOI18N
                    ",";
            return styleString;
        }
    }
}
