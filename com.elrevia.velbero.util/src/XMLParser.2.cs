/*
 * Loads a whole XML file into an XmlDocument and lets callers walk it through Element wrappers.
 * parse prints any load failure and returns false. getElement runs an XPath query and wraps the
 * first match. Element moves over child and sibling nodes, skipping every node that is not an
 * element and, when a tag is given, every element whose local name differs.
 */
using System;
using System.Xml;
using com.ms.vjsharp.lang;
namespace com.elrevia.velbero.util
{
	public partial class XMLParser
	{
		public XMLParser()
		{
			document = new XmlDocument();
			// With no resolver, external DTDs and entities named in a loaded file are not fetched.
			document.XmlResolver = null;
		}
		
		// Parse an XML File, return false if parse fails.
		public virtual bool parse(System.String file)
		{
			try
			{
				document.Load(file);
			}
			catch (System.Exception x)
			{
				java.lang.System.err.println(x.ToString());
				java.lang.System.err.println(x.StackTrace);
				
				return false;
			}
			
			return true;
		}
		
		public virtual bool parse(java.io.File file)
		{
			return parse(file.getAbsolutePath());
		}
		
		// Given a path get the element
		public virtual Element getElement(System.String path)
		{
			System.Xml.XmlNode result;
			// Before any successful parse the document is empty and every path gives null, while a
			// malformed XPath expression throws instead.
			result = document.SelectSingleNode(path);
			if (result == null)
				return null;
			
			return new Element(result);
		}
		
		private System.Xml.XmlDocument document;
		
		
		[com.ms.vjsharp.cor.JavaFlags(41)]
		public class Element
		{
			[com.ms.vjsharp.cor.JavaFlags(2)]
			public Element(System.Xml.XmlNode node)
			{
				this.node = node;
			}
			
			public virtual System.String getNodeName()
			{
				// LocalName drops the prefix, so for <ui:panel> this returns "panel".
				return node.LocalName;
			}
			
			public virtual Element getFirstElement(System.String tag)
			{
				return create(node.FirstChild, tag);
			}
			
			public virtual Element getNextElement()
			{
				// Only later siblings are searched, so on <a/><!--x--><b/> a call from a returns
				// b.
				return create(node.NextSibling, null);
			}
			
			public virtual Element getNextElement(System.String tag)
			{
				return create(node.NextSibling, tag);
			}
			
			public virtual System.String getAttribute(System.String name)
			{
				System.Xml.XmlNode attr;
				System.Xml.XmlNamedNodeMap attrs = node.Attributes;
				attr = attrs.GetNamedItem(name);
				
				// Absent and empty attributes both give "", so callers cannot tell them apart.
				if (attr == null)
					return "";
				
				return attr.Value;
			}
			
			private Element create(System.Xml.XmlNode child, System.String tag)
			{
				while (child != null)
				{
					if (child.NodeType == System.Xml.XmlNodeType.Element)
					{
						// Names must match the local name exactly, so the test is case-sensitive
						// and ignores prefixes.
						if ((tag == null) || (com.ms.vjsharp.lang.StringImpl.equals(tag, (System.Object) child.LocalName)))
						{
							return new Element(child);
						}
					}
					
					child = child.NextSibling;
				}
				
				return null;
			}
			
			private System.Xml.XmlNode node;
			[com.ms.vjsharp.cor.JavaFlags(4227073)]
			public override System.String ToString()
			{
				return (System.String) com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
			}
			[com.ms.vjsharp.cor.JavaFlags(4227076)]
			[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
			public virtual System.Object MemberwiseClone()
			{
				com.ms.vjsharp.lang.ObjectImpl.clone(this);
				return base.MemberwiseClone();
			}
		}
		[com.ms.vjsharp.cor.JavaFlags(4227073)]
		public override System.String ToString()
		{
			return (System.String) com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}
		[com.ms.vjsharp.cor.JavaFlags(4227076)]
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public virtual System.Object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
	}
}
