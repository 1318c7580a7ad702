using System;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.XMIExchange.util;

namespace Elrevia.Together.XMIExchange.elements
{
    public partial class XMIClass
    {
        /// <summary>
        /// Export set-up: the XMI tag follows the metaclass (an actor, a use case and an interface
        /// keep their own tags, every other classifier is a Class).
        /// </summary>
        private void initializeClass()
        {
            String metaclass = myElement.getUniqueName().getMetaclass();
            if (ACTOR.Equals(metaclass) || INTERFACE.Equals(metaclass))
                myName = metaclass;
            else if ("Use Case".Equals(metaclass))
                myName = USECASE;
            else
                myName = CLASS;
            myID = XMI11Export.getElementID(myElement);
            associations = new java.util.Vector();
            writeTaggedValues();
        }

        /// <summary>
        /// The id of the generalization from this class to the base: that of its link, or the
        /// base's own id when no link stands for it (a base outside the model).
        /// </summary>
        private String getGeneralizationID(Entity baseClass)
        {
            EntityEnumeration children = ((Container)myElement).childEntities();
            while (children.hasMoreElements())
            {
                Entity child = children.next();
                String metaclass = child.getUniqueName().getMetaclass();
                if (("Generalization Link".Equals(metaclass) || "Implementation Link".Equals(metaclass))
                    && baseClass.Equals(((Link)child).Destination))
                    return XMI11Export.getModelID(child);
            }
            return XMI11Export.getElementID(baseClass);
        }

        /// <summary>
        /// Import: creates the classifier of the kind read from the tag under the parent; on a
        /// diagram the reference that shows it is kept for the element's id.
        /// </summary>
        public virtual Entity createRwiElement(String name, Entity parent)
        {
            myParent = parent;
            if (parent == null)
                throw new XMIException("xmi.import.error.cannot.create.null", type);
            if (!((Container)parent).canCreateChildEntity(type, null))
                throw new XMIException("xmi.import.error.cannot.create.in", type,
                    parent.getUniqueName().ToString(), parent.getPropertyValue("$name"));
            myElement = ((Container)parent).createChildEntity(type, null);
            if (parent is ReferenceCollection && myElement != null)
                parentRef = ((ReferenceCollection)parent).findReference(myElement.getUniqueName().getID());
            if (myID != null)
                XMI11Import.addElement(myID, myElement);
            Diagnostic.print(type + " created for " + name);
            return myElement;
        }
    }
}
