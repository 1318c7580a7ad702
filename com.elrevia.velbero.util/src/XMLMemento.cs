/*
 * Builds an in-memory XML tree: createWriteRoot makes a document with one root element, and
 * createChild appends child elements. The put methods store values as attributes on the element a
 * memento wraps. Every memento shares its document, so children made from any of them land in the
 * same tree.
 */
namespace com.elrevia.velbero.util
{
using System.Xml;
using java.lang;

using String = System.String;

   /**
    * XMLMemento constructs XML document (there are no nodes) or tree of data
    */
   public class XMLMemento
   {
      // Implement IMemento, put this stub here to avoid cross-assembly dependencies
      private const String TAG_ID = "IMemento.internal.id";
      
      private XmlDocument factory;
      private XmlElement element;

      /// <summary>
      /// Private, so a tree can only be started through createWriteRoot.
      /// </summary>
      private XMLMemento(XmlDocument document, XmlElement element) {
         factory = document;
         this.element = element;
      }

      public virtual XMLMemento createChild(String type, String id) {
         
         XmlElement child = factory.CreateElement(type);
         // The id is stored under the attribute named by TAG_ID.
         child.SetAttribute(TAG_ID, id);
         element.AppendChild(child);
         
         return new XMLMemento(factory, child);
      }
      
      public virtual XMLMemento createChild(String type) {
         
         XmlElement child = factory.CreateElement(type);
         element.AppendChild(child);
         
         return new XMLMemento(factory, child);
      }
      
      public static XMLMemento createWriteRoot(String type) {

         XmlDocument document = new XmlDocument();
         XmlElement root = document.CreateElement(type);
         document.AppendChild(root);
         
         return new XMLMemento(document, root);
      }
      
      public virtual void putFloat(String key, float value) {
         
         // Values are stored as Java text, for example 1.5f as "1.5"; setting the same key again
         // replaces the old attribute.
         element.SetAttribute(key, java.lang.Float.toString(value));
      }

      public virtual void putInteger(String key, int value) {
         
         element.SetAttribute(key, java.lang.Integer.toString(value));
      }
      
      public virtual void putString(String key, String value) {
         
         // A null value writes nothing and leaves any existing attribute as it was.
         if (value == null) {
            return;
         }
         element.SetAttribute(key, value);
      }
   }
}
