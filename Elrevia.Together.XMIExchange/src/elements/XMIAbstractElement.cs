/*
 * Base class for XMI 1.1 elements, holding the state shared by both directions: export writes
 * through myWriter, while import fills myElement, the model entity, from XMI attributes. On
 * import, setProperty receives attribute name and value pairs. An xmi.id registers the element
 * with XMI11Import, a name renames it through Renamer and swaps the cached entry, and isAbstract
 * or stereotype values are applied or queued by id. The static helpers set visibility,
 * abstractness and links on any entity and report failures as XMIException with a resource key and
 * arguments.
 */
using System;
using System.Windows.Forms;
using com.ms.vjsharp.lang;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.XMIExchange.util;

namespace Elrevia.Together.XMIExchange.elements {
  public abstract class XMIAbstractElement :  XMIElement {
    public XMIAbstractElement(){myElement = null;}
    public XMIAbstractElement(XMLWriter writer){
      myElement = null;
      myWriter = writer;
    }
    public XMIAbstractElement(XMLWriter writer, XMIDiagram diagram){
      myElement = null;
      myWriter = writer;
      myDiagram = diagram;
    }
    public const String UML = "UML";

    public String myName;
    public XMLWriter myWriter;
    public XMIDiagram myDiagram;
    public String myID;
    public String myTextValue = null;
    public String myMultiplicity = null;
    public String myVisibility = null;
    public Entity myParent;
    public Entity myElement;
    public String isAbstract;

    public abstract void writeXMI11Element();

    /// <summary>
    /// By default no new entity is made and the parent itself is returned, so an element without
    /// its own model counterpart maps onto its parent.
    /// </summary>
    public virtual Entity createRwiElement(Entity parent){

      Entity result = parent;
      return result;
    }// end createrwielemtn

    // sets the value of the text of this element.
    public virtual void setValue(String value){
      myTextValue = value;
    }

    public virtual Entity setProperty(String name, String value){
      // A null or empty name, or a null value, is rejected before any attribute is looked at; an
      // empty value is still allowed.
      if (name == null || StringImpl.length(name) == 0 || value == null) {
        throw new XMIException("xmi.import.error.cannot.set.property2", name, value);
      }
      // An empty xmi.id is skipped. The same id may arrive twice: with myID "a1", a second "a1"
      // registers again, but "b2" throws.
      if (StringImpl.equals("xmi.id", name) && StringImpl.length(value) != 0) {
        if (myID == null || 
            StringImpl.length(myID) == 0 || 
            StringImpl.equals(myID, value)) {
            myID = value;
            XMI11Import.addElement(value, myElement);
        }
        else {
          throw new XMIException("xmi.import.error.incorrect.attribute.value.in", name, value, myID);
        }
      }
      // An empty name is accepted only while myName is still null. For example, "" on a fresh
      // element is stored, but "" after "Order" throws.
      if (StringImpl.equals("name", name)) {
        // set name only if set in the beginning
        // this is mainly used by UseCases & Actors to create them
        // before the name is set.
        if (StringImpl.length(value) > 0 || myName == null) {
          myName = value;
          //make sure we set name AFTER we set the ID.
          Entity oldElement_ = myElement;
          // The renamer may hand back a different entity, so myElement is replaced and the cache
          // entry is moved from the old entity to the new one.
          myElement = setRwiName(myElement, myName);
          //remove the entry of the old element from the XMI11Import cache,
          //and insert the element with its new name, in the table.
          XMI11Import.replaceElement(oldElement_, myElement);
        }
        else {
          throw new XMIException("xmi.import.error.incorrect.attribute.value.in", name, value, myName);
        }
      } else if (StringImpl.equals("isAbstract", name)) {
        setAbstract(myElement, value);
      } else if (StringImpl.equals("stereotype", name)) {
        // A stereotype is recorded only when an id is already set; before xmi.id arrives, it is
        // not kept.
        if (myID != null) {
          XMI11Import.addStereotypeSeeks(myID, value);
        }
      }

      // The caller gets myElement as it is after this call, which may differ from before if a name
      // was applied.
      Entity result = myElement;
      return result;
    }

    public virtual String getId(){
      String result = myID;
      return result;
    }

    public virtual void setId(String id){
      myID = id;
    }

    public override String ToString(){
      String result = "XMIElement " +myName;
      return result;
    }

    // ************************************************************************
    //   Class Methods
    // ************************************************************************

    public static void setParentProperty(
                            Entity  parent, 
                            String  propertyName,
                            String  propertyValue){
      // Only visibility and isAbstract are handled; any other property name leaves the parent
      // unchanged.
      if(StringImpl.equals("visibility",propertyName)){
        setVisibility(parent, propertyValue);
      }else if(StringImpl.equals("isAbstract",propertyName)){
        setAbstract(parent, propertyValue);
      }
    } // end setparentporp
    
    /// <summary>
    /// Sets the name of the element through the renamer and returns the
    /// element the renamer gives back.
    ///
    /// <para>@param element</para>
    /// <para>@param name</para>
    ///
    /// <para>@return</para>
    /// <para>@roseuid 43004E5603F5</para>
    /// </summary>
    public static Entity setRwiName(Entity element, String name){
      Entity result = (Entity)Elrevia.Together.XMIExchange.util.Renamer.setName(element, name);
      return result;
    } // end setrwiname
  
    public virtual void setVisibility(String value){
      myVisibility = value;
      setVisibility(myElement, myVisibility);
    }

    /// <summary>
    /// Maps the UML kind to the model's values: "package" becomes "internal", "protected" becomes
    /// "protected internal", and others such as "public" pass through. When the model refuses the
    /// value, members of an Interface are left as they are and anything else throws.
    /// </summary>
    public static void setVisibility(Entity element, String value){
      // this method sets the VisibilityKind attribute
      if (element == null || value == null) {
        throw new XMIException("xmi.import.error.cannot.set.visibility");
      }
      String propValue_;
      // Map Package to Internal, and Protected to Protected Internal
      if (StringImpl.equals("package", value)) {
        propValue_ = "internal";
      }
      else if (StringImpl.equals("protected", value)) {
        propValue_ = "protected internal";
      }
      else {
        propValue_ = value;
      }
      if (((PropertyMap)element).canSetPropertyValue("Visibility", propValue_)) {
        ((PropertyMap)element).setPropertyValue("Visibility", propValue_);
      }
      else if (
        StringImpl.equals("Interface", ((Element)element.getParent()).getUniqueName().getMetaclass())) {
        // members of an interface keep their visibility; ignore it
      }
      else {
        throw new XMIException("xmi.import.error.cannot.set.property2", "visibility", value);
      }
    }

    public virtual void setAbstract(String value){
      isAbstract = value;
      setAbstract(myElement, isAbstract);
    }

    /// <summary>
    /// A null element throws only in pass 2 and is ignored in other passes. "true" sets $abstract
    /// to "True" when the model allows it, "false" changes nothing, and any other text throws.
    /// </summary>
    public static void setAbstract(Entity element, String value){
      if (element == null) {
        if (XMI11Import.getPass() == 2) {
          throw new XMIException("xmi.import.error.cannot.set.property.null", "$abstract");
        }
      }
      else {
        if (StringImpl.equals("true", value)) {
          if (((PropertyMap)element).canSetPropertyValue(
            "$abstract", BooleanUtil.toPropertyValue(true))) {
            ((PropertyMap)element).setPropertyValue(
              "$abstract", BooleanUtil.toPropertyValue(true));
          }
        }
        else if (!StringImpl.equals("false", value)) {
          throw new XMIException(
            "xmi.import.error.incorrect.attribute.value", "isAbstract", value);
        }
      }
    }

    /// <summary>
    /// Empty hooks that subclasses override to resolve references, multiplicity bounds and parent
    /// ids.
    /// </summary>
    public virtual void setReference(String idref){
    }

    public virtual void setMultiplicity(String lower, String upper){
    }

    public virtual void setMultiplicity(String cardinality){
      myMultiplicity = cardinality;
    }

    public virtual Entity getParent(){
      Entity result = myParent;
      return result;
    }

    public virtual void setParent(Entity parent){
      myParent = parent;
    }

    /// <summary>
    /// Writes a comment such as "From Class A to Class B" before a link; nothing is written if the
    /// writer or either end is null.
    /// </summary>
    public virtual void writeElementComments(Entity element1, Entity element2){
      if(myWriter != null && element1 != null && element2 != null){
        String metaClassName1_ = element1.getUniqueName().getMetaclass();
        String name1_ = element1.getPropertyValue("$name");
        String metaClassName2_ = element2.getUniqueName().getMetaclass();
        String name2_ = element2.getPropertyValue("$name");

        String comment_ = "From "+metaClassName1_+" "+name1_+" to "+metaClassName2_+" " +name2_;
        myWriter.writeComments(comment_);
      }//end if
    }

    public virtual Entity getRwiElement(){
      Entity result = myElement;
      return result;
    }

    public virtual String getName(){
      String result = myName;
      return result;
    }

    public virtual String getTextValue(){
      String result = myTextValue;
      return result;
    }

    public virtual XMIDiagram getDiagram(){
      XMIDiagram result = myDiagram;
      return result;
    }

    public virtual String getMultiplicity(){
      String result = myMultiplicity;
      return result;
    }

    public virtual String getVisiblity(){
      String result = myVisibility;
      return result;
    }

    /// <summary>
    /// Null by default; subclasses that stand for a metaclass return its name.
    /// </summary>
    public virtual String getMetaclass(){
      String result = null;
      return result;
    }
  
    /// <summary>
    /// Builds a link element (imported after all ends exist); the default has none to build.
    /// </summary>
    public virtual Entity createRwiElement(){
      return myElement;
    }

    /// <summary>
    /// The pattern is ignored here and the call falls back to the one-argument form.
    /// </summary>
    public virtual Entity createRwiElement(Entity parent, String pattern){
      return createRwiElement(parent);
    }

    public virtual void setReference(int role, String idref){
    }

    public virtual void setParent(String idref){
    }

    /// <summary>
    /// Creates a link of the given metaclass from source to destination, as a child of the
    /// source, of the link kind ("@link") given.
    /// </summary>
    public static Entity createLink(Entity source, Entity destination, String metaclass, String link = null){
      // The template carries both ends and, when given, the link kind, so creation can be checked
      // and done with the same data.
      Entity template = source.getModel().createEntityTemplate();
      template.setObjectPropertyValue("Source", source);
      template.setObjectPropertyValue("Destination", destination);
      if (link != null)
        template.setPropertyValue(XMIPropertySet.LINK_TYPE, link);
      // Checking first turns a refused creation into an XMIException that names the metaclass and
      // both ends.
      if (!((Container)source).canCreateChildEntity(metaclass, template)) {
        throw new XMIException("xmi.import.error.cannot.create.link2", metaclass,
          source.getPropertyValue("$name"), destination.getPropertyValue("$name"));
      }
      // The link is created as a child of the source entity.
      return ((Container)source).createChildEntity(metaclass, template);
    }
} // end of XMIAbstractElement

} // end of namespace Elrevia.Together.XMIExchange.elements
