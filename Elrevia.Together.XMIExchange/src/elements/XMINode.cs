/*
 * Writes a model node and what it contains as an XMI 1.1 UML:Node element, and on import creates a
 * node under a parent entity. On export, the constructor prepares empty lists, and
 * writeXMI11Element writes the node's own attributes. When the node has children,
 * writeXMI11Element calls writeXMI11Content, which runs collectElements to sort the children into
 * those lists and then writes each list inside its wrapper. Dependency and association links are
 * gathered in the same pass but are written after the node's end tag. On import, createRwiElement
 * makes the node, and setProperty applies the id and name while keeping the import registry in
 * step.
 */
using System;
using com.ms.vjsharp.cor;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.XMIExchange.util;

namespace Elrevia.Together.XMIExchange.elements
{
	/// <remarks>
	/// Summary description for XMINode.
	/// </remarks>
	public class XMINode : XMIElementImpl
	{
		public const string NODE = "Node";
		public const string NODE_DEPLOYEDCOMPONENT = "Node.deployedComponent";
		/// <summary>
		/// Only collectElements fills these lists, and it appends without clearing them, so a
		/// second call would add every child again.
		/// </summary>
		private java.util.Vector myComponents;
		private java.util.Vector myDependencies;
		private java.util.Vector myAssociations;
		private java.util.Vector myComments;
		private java.util.Vector myObjects;
		private java.util.Vector myNodes;
		private java.util.Vector myInterfaces;
		public XMINode()
		{
			this.myName = "Node";
		}

		/// <summary>
		/// The ID is fetched first because the Device stereotype registered under
		/// isRoseSpecificExport takes it. Tagged values are written here in the constructor, so a
		/// nested node built during collectElements writes them at collection time.
		/// </summary>
		public XMINode(XMLWriter writer,Entity element,XMIDiagram diagram):base(writer,element,diagram)
		{
			this.myDiagram = diagram;
			this.myName = "Node";
			this.myID = XMI11Export.getModelID(this.myElement);
			if (XMI11Export.isRoseSpecificExport())
			{
				XMI11Export.addStereotype(new XMIStereotype(this.myWriter,"Device",XMINode.NODE,this.myID));
			}

			this.myComponents = new java.util.Vector();
			this.myObjects = new java.util.Vector();
			this.myNodes = new java.util.Vector();
			this.myInterfaces = new java.util.Vector();
			this.myComments = new java.util.Vector();
			this.myDependencies = new java.util.Vector();
			this.myAssociations = new java.util.Vector();
			base.writeTaggedValues();
		}

		[JavaThrownExceptions("1;java/lang/Exception;")]
		public override void writeXMI11Element()
		{
			base.writeXMI11Element();
			// A node already recorded as exported writes nothing more, so a node reached twice
			// appears once. The node is recorded before its content is written, so nested writes
			// that check this element find it already recorded.
			if (XMI11Export.isExported(this.myElement))
			{
				return;
			}

			XMI11Export.addExportedElement(this.myElement,this.myID);
			string name = ((PropertyMap) this.myElement).getPropertyValue("$name");
			Diagnostic.print("Writing out " + this.myName + ", name = " + name + ", id = " + this.myID);
			this.myWriter.writeStartTag("UML",this.myName);
			this.myWriter.writeAttribute("xmi.id",this.myID);
			this.myWriter.writeAttribute("name",name,true);
			this.myWriter.writeAttribute("visibility",base.visibilityValue());
			this.myWriter.writeAttribute("isSpecification",base.isSpecificationValue());
			base.writeStereotype();
			// Only a node with children gets content. The dependency and association loops after
			// the end tag place those links as siblings of the node, and they depend on
			// writeXMI11Content having filled the lists just before.
			if (((Enumeration) ((Container) this.myElement).childEntities()).hasMoreElements())
			{
				this.myWriter.writeCloseBrasket();
				this.writeXMI11Content();
				((java.io.Writer) this.myWriter).write(new Entity2DOM((XMIAbstractElement) this).ToString());
				this.myWriter.writeEndTag("UML",this.myName);
				for (int i = 0; i < this.myDependencies.size(); i++)
				{
					// Export node dependencies
					ElementWriter.writeElement(this.myWriter,(Entity) this.myDependencies.elementAt(i),this.myDiagram);
				}

				for (int i = 0; i < this.myAssociations.size(); i++)
				{
					// Export node associations
					ElementWriter.writeElement(this.myWriter,(Entity) this.myAssociations.elementAt(i),this.myDiagram);
				}
			}
			else
			{
				// A childless node is closed at once, and collectElements never runs for it.
				this.myWriter.writeCloseBrasket(true);
			}
		}

		[JavaThrownExceptions("1;Elrevia/Together/XMIExchange/util/XMIException;")]
		public override Entity createRwiElement(Entity parent)
		{
			// A null parent, or a parent that refuses a Node child, throws XMIException. If
			// creation is allowed but returns null, that is only logged and null is returned.
			if (parent == null)
			{
				throw new XMIException("xmi.import.error.cannot.create","Node");
			}

			if (((Container) parent).canCreateChildEntity("Node",null))
			{
				this.myElement = ((Container) parent).createChildEntity("Node",null);
			}
			else
			{
				throw new XMIException("xmi.import.error.cannot.create",this.myName);
			}

			if (this.myElement != null)
			{
				Diagnostic.print(((Element) this.myElement).getUniqueName().getMetaclass() + " '" + ((PropertyMap) this.myElement).getPropertyValue("$name") + "' created successfully");
			}
			else
			{
				Diagnostic.print("Failed to create RwiElement");
			}

			Entity retVal = this.myElement;
			return retVal;
		}

		public override string getMetaclass()
		{
			string metaclass = XMINode.NODE;
			return metaclass;
		}

		[JavaThrownExceptions("1;Elrevia/Together/XMIExchange/util/XMIException;")]
		public override Entity setProperty(string name,string value)
		{
			// A missing or empty name throws, and so does a null value, but an empty value passes.
			if ((name == null) || (name.Length == 0) || (value == null))
			{
				throw new XMIException("xmi.import.error.cannot.set.property",name);
			}

			// An empty id is skipped rather than registered.
			if (("xmi.id".Equals(name)) && (value.Length != 0))
			{
				this.myID = value;
				XMI11Import.addElement(value,this.myElement);
			}

			// Renaming can hand back a different entity, so the registry is told to swap the old
			// one for it. Callers must therefore continue with the entity this method returns.
			if ("name".Equals(name))
			{
				Entity oldEl = this.myElement;
				this.myElement = XMIAbstractElement.setRwiName(this.myElement,value);
				XMI11Import.replaceElement(oldEl,this.myElement);
			}

			Entity outExpr = this.myElement;
			return outExpr;
		}

		[JavaThrownExceptions("1;java/lang/Exception;")]
		[JavaFlags(4)]
		public virtual void writeXMI11Content()
		{
			// Components are written under Node.deployedComponent. Comments, nodes, interfaces and
			// objects follow under Namespace.ownedElement, in that order. Associations enter
			// neither wrapper.
			this.collectElements();
			if (!this.myComponents.isEmpty())
			{
				this.myWriter.writeStartTag("UML","Node.deployedComponent",true);
				for (int i = 0; i < this.myComponents.size(); i++)
				{
					((XMIComponent) this.myComponents.elementAt(i)).writeXMI11Element();
				}

				this.myWriter.writeEndTag("UML","Node.deployedComponent");
			}

			if ((!this.myObjects.isEmpty() || !this.myDependencies.isEmpty()) || !this.myComments.isEmpty() || !this.myNodes.isEmpty() || !this.myInterfaces.isEmpty())
			{
				this.myWriter.writeStartTag("UML","Namespace.ownedElement",true);
				for (int i = 0; i < this.myComments.size(); i++)
				{
					((XMIComments) this.myComments.elementAt(i)).writeXMI11Element();
				}

				// Only under isUnisysExport are dependencies referenced inside the node, as
				// supplierDependency entries pointing by xmi.idref to each dependency's model ID.
				// The full dependency elements are still written after the node's end tag.
				if (XMI11Export.isUnisysExport())
				{
					for (int i = 0; i < this.myDependencies.size(); i++)
					{
						Entity ent = (Entity) this.myDependencies.elementAt(i);
						this.myWriter.writeStartTag("UML","ModelElement.supplierDependency",true);
						this.myWriter.writeStartTag("Foundation.Core.Dependency");
						this.myWriter.writeAttribute("xmi.idref",XMI11Export.getModelID(ent));
						this.myWriter.writeCloseBrasket(true);
						this.myWriter.writeEndTag("UML","ModelElement.supplierDependency");
					}
				}

				for (int i = 0; i < this.myNodes.size(); i++)
				{
					((XMIElement) this.myNodes.elementAt(i)).writeXMI11Element();
				}

				for (int i = 0; i < this.myInterfaces.size(); i++)
				{
					((XMIElement) this.myInterfaces.elementAt(i)).writeXMI11Element();
				}

				for (int i = 0; i < this.myObjects.size(); i++)
				{
					((XMIClassifierRole) this.myObjects.elementAt(i)).writeXMI11Element();
				}

				this.myWriter.writeEndTag("UML","Namespace.ownedElement");
			}
		}

		[JavaThrownExceptions("1;java/lang/Exception;")]
		[JavaFlags(4)]
		public virtual void collectElements()
		{
			// Sorts each child by metaclass. A Class counts as an interface only when it has the
			// $interface property, so a plain Class falls through to the last branch. Links are
			// kept as raw entities, while the other kinds are wrapped at once in their XMI element
			// classes.
			EntityEnumeration children = ((Container) this.myElement).childEntities();
			while (((Enumeration) children).hasMoreElements())
			{
				Entity child = children.next();
				string metaclass = ((Element) child).getUniqueName().getMetaclass();
				Diagnostic.print("Node child = " + metaclass);
				if ("Component".Equals(metaclass))
				{
					this.myComponents.addElement(new XMIComponent(this.myWriter,child,this.myDiagram));
				}
				else
				{
					if (XMINode.NODE.Equals(metaclass))
					{
						this.myNodes.addElement(new XMINode(this.myWriter,child,this.myDiagram));
					}
					else
					{
						if (("Class".Equals(metaclass)) && (((PropertyMap) child).hasProperty("$interface")))
						{
							this.myInterfaces.addElement(new XMIClass(this.myWriter,child,this.myDiagram));
						}
						else
						{
							if ("Object".Equals(metaclass))
							{
								this.myObjects.addElement(new XMIClassifierRole(this.myWriter,child,this.myDiagram));
							}
							else
							{
								if ("Dependency Link".Equals(metaclass))
								{
									this.myDependencies.addElement(child);
								}
								else
								{
									if (("Association Link".Equals(metaclass)) || ("Aggregates Link".Equals(metaclass)))
									{
										this.myAssociations.addElement(child);
									}
									else
									{
										// Elements the Rose-specific format cannot represent are
										// reported as incompatible instead of being written. Other
										// exports write them as their own kind among the owned
										// elements; a kind with no XMI element is not written.
										if (XMI11Export.isRoseSpecificExport())
										{
											XMI11Export.addIncompatibleElement(child,null);
										}
										else
										{
											// The element returned here, if there is one, is
											// written later among the nested nodes.
											XMIElement other = ElementWriter.writeElement(this.myWriter,child,this.myDiagram,false);
											if (other != null)
											{
												this.myNodes.addElement(other);
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
	}
}
