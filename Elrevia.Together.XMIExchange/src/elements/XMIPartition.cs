/*
 * Maps swimlanes to UML Partition elements in both directions. On export, the constructor takes a
 * model ID, registers with XMI11Export.addPartition and writes tagged values. writeXMI11Element
 * then lists child IDs either as one contents attribute or as nested idrefs, depending on
 * isRoseSpecificExport(). writeXMI11Content writes each child in turn. On import, setProperty
 * registers the partition by xmi.id and splits contents into idrefs, which setReference keeps only
 * in pass 1. assignChildren then moves each referenced element under the created Swimlane entity.
 */
using System;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.XMIExchange.util;
using com.ms.vjsharp.lang;
using java.lang;
using java.util;
using Enumeration = Elrevia.Together.OpenAPI3.Model.Enums.Enumeration;

namespace Elrevia.Together.XMIExchange.elements
{
	public class XMIPartition : XMIElementImpl
	{
		public const string PARTITION = "Partition";
		public const string PARTITION_CONTENTS = "Partition.contents";
		public const string CONTENTS = "contents";
		public const string STYLE_SWIMLANE = "Swimlane";
		/// <summary>
		/// Idrefs gathered during import pass 1; assignChildren throws XMIException if this is
		/// null.
		/// </summary>
		private Vector contents;

		public XMIPartition() : base()
		{
			contents = new Vector();
		}

		public XMIPartition(XMLWriter writer, Entity element, XMIDiagram diagram) : base(writer, element, diagram)
		{
			myName = "Partition";
			myID = XMI11Export.getModelID(myElement);
			XMI11Export.addPartition(this);
			((XMIElementImpl)this).writeTaggedValues();
		}

		public override void writeXMI11Element()
		{
			base.writeXMI11Element();
			myWriter.writeStartTag("UML", myName);
			myWriter.writeAttribute("xmi.id", myID);
			string name = ((PropertyMap)myElement).getPropertyValue("$name");
			myWriter.writeAttribute("name", name);
			myWriter.writeAttribute("visibility", "public");
			myWriter.writeAttribute("isSpecification", "false");
			((XMIElementImpl)this).writeStereotype();
			// The child IDs are joined with single spaces and no trailing space, e.g. "id1 id2
			// id3".
			if (XMI11Export.isRoseSpecificExport() && myElement != null)
			{
				EntityEnumeration childEnum = ((Container)myElement).childEntities();
				Entity child = null;
				string list = "";
				while (((Enumeration)childEnum).hasMoreElements())
				{
					child = childEnum.next();
					list = list + XMI11Export.getModelID(child);
					if (((Enumeration)childEnum).hasMoreElements())
					{
						list += " ";
					}
				}
				myWriter.writeAttribute("contents", list);
			}
			myWriter.writeCloseBrasket();
			// This branch is the alternative to the contents attribute above, so only one of the
			// two forms is written.
			if (!XMI11Export.isRoseSpecificExport())
			{
				myWriter.writeStartTag("UML", "Partition.contents", true);
				if (myElement != null)
				{
					EntityEnumeration childEnum = ((Container)myElement).childEntities();
					Entity child = null;
					while (((Enumeration)childEnum).hasMoreElements())
					{
						child = childEnum.next();
						string id = XMI11Export.getModelID(child);
						// Only the element name differs between export modes; both forms carry the
						// child's model ID as xmi.idref.
						if (XMI11Export.isUnisysExport())
						{
							myWriter.writeStartTag("Foundation.Core.ModelElement");
							myWriter.writeAttribute("xmi.idref", id);
							myWriter.writeCloseBrasket(true);
						}
						else
						{
							myWriter.writeStartTag("UML", "ModelElement");
							myWriter.writeAttribute("xmi.idref", id);
							myWriter.writeCloseBrasket(true);
						}
					}
				}
				myWriter.writeEndTag("UML", "Partition.contents");
			}
			((java.io.Writer)myWriter).write(new Entity2DOM(this).ToString());
			myWriter.writeEndTag("UML", myName);
		}

		public virtual void writeXMI11Content()
		{
			if (myElement != null)
			{
				EntityEnumeration childEnum = ((Container)myElement).childEntities();
				while (((Enumeration)childEnum).hasMoreElements())
				{
					Entity child = childEnum.next();
					// Children whose metaclass is Object are handed to XMI11Export.addStateObject
					// as classifier roles instead of being written here.
					string uniqueMetaclass = ((Element)child).getUniqueName().getMetaclass();
					if (StringImpl.equals("Object", uniqueMetaclass))
					{
						XMI11Export.addStateObject(new XMIClassifierRole(myWriter, child, myDiagram));
					}
					else
					{
						ElementWriter.writeElement(myWriter, child, myDiagram);
					}
				}
			}
		}

		public override string getMetaclass()
		{
			string result = "Swimlane";
			return result;
		}

		/// <summary>
		/// Throws the same XMIException when the parent is null, refuses a Swimlane child or
		/// returns null.
		/// </summary>
		public override Entity createRwiElement(Entity parent)
		{
			if (parent == null)
			{
				throw new XMIException("xmi.import.error.cannot.create", "Swimlane");
			}
			if (((Container)parent).canCreateChildEntity("Swimlane", null))
			{
				myElement = ((Container)parent).createChildEntity("Swimlane", null);
			}
			else
			{
				throw new XMIException("xmi.import.error.cannot.create", "Swimlane");
			}
			if (myElement == null)
			{
				throw new XMIException("xmi.import.error.cannot.create", "Swimlane");
			}
			Entity result = myElement;
			return result;
		}

		public override Entity setProperty(string name, string value)
		{
			// The base handles the common attributes first; the checks below only add the
			// partition-specific behaviour.
			base.setProperty(name, value);
			if (StringImpl.equals("xmi.id", name))
			{
				XMI11Import.addPartition(value, this);
			}
			if (StringImpl.equals("contents", name))
			{
				// StringTokenizer skips repeated spaces, so "a  b" yields the two idrefs a and b.
				StringTokenizer contentIDs = new StringTokenizer(value, " ");
				while (contentIDs.hasMoreElements())
				{
					setReference(contentIDs.nextToken());
				}
			}
			return myElement;
		}

		public override void setReference(string idref)
		{
			// Calls made in any other pass record nothing.
			if (XMI11Import.getPass() == 1)
			{
				if (contents == null)
				{
					contents = new Vector();
				}
				contents.addElement(idref);
				Diagnostic.print(new StringBuffer().append(new StringBuffer().append(new StringBuffer().append(" >>> add element ").append(idref).ToString()).append(" to partition ").ToString()).append(myID).ToString());
			}
		}

		/// <summary>
		/// Ids that do not resolve are logged and skipped. If createRwiElement has not set
		/// myElement, nothing is moved.
		/// </summary>
		public virtual void assignChildren()
		{
			if (contents == null)
			{
				throw new XMIException("xmi.import.error.unknown.in", "UML" + ":" + myName);
			}
			int counter = 0;
			string id = null;
			Entity child = null;
			while (counter < contents.size())
			{
				id = (string)contents.elementAt(counter);
				child = XMI11Import.getElement(id);
				if (child == null)
				{
					Diagnostic.print(new StringBuffer().append("Cannot find element idref = ").append(id).ToString());
				}
				else if (myElement != null)
				{
					Diagnostic.print(new StringBuffer().append(new StringBuffer().append(new StringBuffer().append(new StringBuffer().append(new StringBuffer().append(new StringBuffer().append(" >>> place element ").append(id).ToString()).append(" (").ToString()).append(((Element)child).getUniqueName().getName()).ToString()).append(") ")
						.ToString()).append(" to partition ")
						.ToString()).append(myID)
						.ToString());
					// The cut and the paste work as a pair in this order: the child is cut from
					// its current place, then pasted into the swimlane.
					InterchangeUtils.TreeCut(child, null);
					InterchangeUtils.TreePaste(myElement, null);
				}
				counter++;
			}
		}
	}
}
