/*
 * Loads an XML file into an XmlDocument and walks it with small Element wrappers. getElement finds
 * a starting node by XPath. From there, getFirstElement and getNextElement step through child and
 * sibling elements, skipping text, comments and other non-element nodes.
 */
namespace com.elrevia.velbero.util
{
   using System.Xml;

   using java.io;

   /// <summary>
   /// XMLParser is a wrapper around System.Xml.XmlDocument.
   /// </summary>
   public class XMLParser
   {
      private XmlDocument document;

      public XMLParser()
      {
         document = new XmlDocument();
         // With no resolver, loading does not fetch external DTDs or entities that the file refers
         // to.
         document.XmlResolver = null;
      }

      /// <summary>
      /// Parse the given XML file.
      /// </summary>
      /// <param name="file">The full path name of the file.</param>
      /// <returns>true always.</returns>
      public virtual bool parse(System.String file)
      {
         // Malformed or missing files surface as exceptions from Load rather than as a false
         // result.
         document.Load(file);
         return true;
      }

      /// <summary>
      /// Parse the given XML file.
      /// </summary>
      /// <param name="file">The Java File of the file.</param>
      /// <returns>true always.</returns>
      public virtual bool parse(File file)
      {
         return this.parse(file.getAbsolutePath());
      }

      /// <summary>
      /// Get the document element pointed by 'path'.
      /// </summary>
      /// <param name="path">The first tag, use '/' as separator if not start from document root.</param>
      /// <returns>The element found at 'path', or null.</returns>
      public virtual Element getElement(System.String path)
      {
         // The path is an XPath expression; "config/plugin" returns the first plugin element under
         // a root config element.
         XmlNode node = document.SelectSingleNode(path);
         return node == null ? null : new Element(node);
      }

      public class Element
      {
         private XmlNode node;

         public Element(XmlNode node)
         {
            this.node = node;
         }

         public virtual System.String getNodeName()
         {
            return node.LocalName;
         }

         /// <summary>
         /// Returns the next element starting at the given element for
         /// the given tag name.
         /// </summary>
         private Element lookupElement(XmlNode element, System.String tag)
         {
            // Example: for <a><!--x--><b/><c/></a>, getFirstElement("c") on a starts at the
            // comment, skips it and b, and returns c.
            while (element != null)
            {
               if (element.NodeType.Equals(XmlNodeType.Element))
               {
                  // A null tag matches any element, which the tagless getNextElement relies on.
                  if (tag == null || tag.Equals(element.LocalName))
                  {
                     return new Element(element);
                  }
               }

               element = element.NextSibling;
            }

            return null;
         }

         public virtual Element getFirstElement(System.String tag)
         {
            return lookupElement(node.FirstChild, tag);
         }

         public virtual Element getNextElement()
         {
            return lookupElement(node.NextSibling, null);
         }

         public virtual Element getNextElement(System.String tag)
         {
            return lookupElement(node.NextSibling, tag);
         }

         public virtual System.String getAttribute(System.String name)
         {
            XmlAttributeCollection atts = node.Attributes;
            XmlNode att = atts.GetNamedItem(name);
            // A missing attribute gives an empty string, the same result as an attribute set to
            // empty.
            return att == null ? "" : att.Value;
         }
      }
   }
}
