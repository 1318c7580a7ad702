/*
 * Builds an XML document in memory and writes it to a file. createWriteRoot makes a document with
 * one root element. Each XMLMemento wraps one element of that shared document: createChild appends
 * a new element under it and returns a memento for the child, and the put methods set attributes
 * on the wrapped element. save can be called on any memento and always writes the whole document,
 * not just that element.
 */
using System;
using System.Xml;
using com.ms.vjsharp.lang;
namespace com.elrevia.velbero.util
{
	public class XMLMemento
	{
		public static XMLMemento createWriteRoot(System.String type)
		{
			XmlDocument document;
			XmlElement element;
			
			document = new XmlDocument();
			element = document.CreateElement(type);
			document.AppendChild(element);
			
			return new XMLMemento(document, element);
		}
		
		private XmlDocument document;
		private XmlElement element;
		
		private XMLMemento(XmlDocument document, XmlElement element)
		{
			this.document = document;
			this.element = element;
		}
		
		public virtual XMLMemento createChild(System.String type, System.String id)
		{
			XmlElement childElement;
			childElement = document.CreateElement(type);
			// Ids are not checked, so two children with the same id become two separate elements.
			childElement.SetAttribute("IMemento.internal.id", id);
			element.AppendChild(childElement);
			
			return new XMLMemento(document, childElement);
		}
		
		public virtual XMLMemento createChild(System.String type)
		{
			XmlElement childElement;
			
			childElement = document.CreateElement(type);
			element.AppendChild(childElement);
			
			return new XMLMemento(document, childElement);
		}
		
		public virtual void  putFloat(System.String key, float value)
		{
			// StringImpl.valueOf writes the number in Java's text form, so 1f is stored as "1.0".
			element.SetAttribute(key, com.ms.vjsharp.lang.StringImpl.valueOf(value));
		}
		
		public virtual void  putInteger(System.String key, int value)
		{
			element.SetAttribute(key, com.ms.vjsharp.lang.StringImpl.valueOf(value));
		}
		
		public virtual void  putString(System.String key, System.String value)
		{
			// A null value leaves any existing attribute with this key as it was, while any other
			// value replaces it.
			if (value == null)
				return ;
			
			element.SetAttribute(key, value);
		}
		
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/io/IOException;")]
		public virtual void  save(java.io.File file)
		{
			// Passing null selects UTF-8 output; the writer is closed even when Save throws.
			System.Xml.XmlTextWriter xw = new System.Xml.XmlTextWriter(file.getAbsolutePath(), null);
			try
			{
				xw.Formatting = System.Xml.Formatting.Indented;
				document.Save(xw);
			}
			
			finally
			{
				xw.Close();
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
