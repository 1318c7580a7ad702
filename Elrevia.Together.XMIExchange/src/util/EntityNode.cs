using java.util;
using Elrevia.Together.OpenAPI3.Model.Elements;
namespace Elrevia.Together.XMIExchange.util
{
	/// <summary>
	/// Node of a tree of entities, holding each entity together with its
	/// element ID and its child nodes.
	/// </summary>
	public class EntityNode
	{

      private Vector childs;
      private Entity entity;
      private string id;



        /// <summary>
        /// The ID is looked up when the node is created, so it still refers to the entity as it was
        /// before the tree is cut and pasted.
        /// </summary>
        public EntityNode(Entity entity)
        {
            this.entity = entity;
            this.id = XMI11Import.getElementID(entity);
            this.childs= new Vector();
        }

         /// <summary>
         /// Returns the new child node so that callers can keep adding the child's own children
         /// under it.
         /// </summary>
         public virtual EntityNode addChild(Entity child)
        {
            EntityNode newChild = new EntityNode(child);
            this.childs.addElement(newChild);
            return newChild;
        }

         public virtual Enumeration getChilds()
        {
            return this.childs.elements();
        }

         public virtual Entity getEntity()
        {
            return this.entity;
        }

         public virtual string getID()
        {
            return this.id;
        }

    } // end of class EntityNode
} // end of package
