/*
 * Collects static helpers shared by XMI import and export: mapping diagram metaclasses to compact
 * type names, holding the current import and export data, searching the model for ancestors,
 * references and projects, and checking encodings. TreeCut and TreePaste work as a pair through
 * one shared holder. TreeCut records an entity subtree as EntityNode objects with their element
 * IDs. TreePaste later recreates that tree under a new parent, ties the old IDs to the new
 * entities, moves transitions across and deletes the originals.
 */
using java.lang;
using com.ms.vjsharp.lang;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Model.Utils;
using Elrevia.Together.OpenAPI3.SCI;
using Elrevia.Together.XMIExchange.elements;
using Elrevia.Together.XMIExchange.Wizards;
namespace Elrevia.Together.XMIExchange.util
{

	/// <summary>
	/// Class containing useful Entity convertions and searching methods.
	/// Also sets and gets current import and export datas. This bloc of code
	/// is for internal use only and no guarantees are provided for compatibility.
	/// </summary>
	public class InterchangeUtils
	{
        public const string TEMPLATE_DELETED = "deleted";

        /// <summary>
        /// Static holders for the data of the import or export in progress, shared by every caller
        /// until replaced through the setters.
        /// </summary>
        private static XMIImportData importData;
        private static XMIExportData exportData;
        /// <summary>
        /// Root of the tree last recorded by TreeCut; each new cut replaces it, and TreePaste does
        /// nothing while it is null.
        /// </summary>
        private static EntityNode cutNodeHolder;

        /// <summary>
        /// Returns the compact type name for a diagram metaclass, and any other metaclass
        /// unchanged; for example, "Class Diagram" becomes "ClassDiagram".
        /// </summary>
        public static string convertConstants(Entity constToConvert)
        {
            string type = constToConvert.getUniqueName().getMetaclass();

            if(type == "Activity Diagram")
                type = "ActivityDiagram";

            else if(type == "Use Case Diagram")
                type = "UseCaseDiagram";

            else if(type == "Class Diagram")
                type = "ClassDiagram";

            else if(type == "Interaction Diagram")
            {
                // An interaction diagram is a collaboration or a sequence diagram depending on its
                // ViewType. A missing ViewType counts as collaboration, while any other value
                // leaves "Interaction Diagram" as it is.
                string viewType = ((PropertyMap)constToConvert).getPropertyValue("ViewType");
                if(viewType == "Collaboration")
                    type = "CollaborationDiagram";
                else if(viewType == "Sequence")
                    type = "SequenceDiagram";
                else if(viewType == null)
                    type = "CollaborationDiagram";
            }

            else if(type == "State Diagram")
                type = "StateDiagram";

            else if(type == "Component Diagram")
                type = "ModuleDiagram";

            else if(type == "Deployment Diagram")
                type = "DeploymentDiagram";

            else if(type == "Package Diagram")
            {
                // For a Rose-specific export, package diagrams are given the class diagram name.
                if(XMI11Export.isRoseSpecificExport())
                    type = "ClassDiagram";
                else
                    type = "PackageDiagram";
            }

            return type;
        }

         public static XMIImportData getImportData()
        {
            return importData;
        }

        public static XMIExportData getExportData()
        {
            return exportData;
        }

        public static void setImportData(XMIImportData data)
        {
            importData = data;
        }

        public static void setExportData(XMIExportData data)
        {
            exportData = data;
        }

        /// <summary>
        /// Starts at the parent, so the element itself is never returned even if it is a package;
        /// returns null when no ancestor is a package.
        /// </summary>
        public static Entity getContainingPackage(Entity element)
        {
            Entity parent = element.getParent();
            while(parent != null && parent.getUniqueName().getMetaclass() != "Package"){
                parent = parent.getParent();
            }
            return parent;
        }

        /// <summary>
        /// Scans every reference collection of the diagram and returns the first reference whose
        /// entity is the same object as the element, or null if there is none.
        /// </summary>
        public static Reference findReference(Entity element, Entity diagramEntity)
        {
            if(element == null || diagramEntity == null)
                return null;

            ReferenceCollectionEnumeration col= ((Container)diagramEntity).childReferenceCollections();

            while(col.hasMoreElements()) {
                ReferenceEnumeration refs= col.next().references();
                while(refs.hasMoreElements()){
                    Reference @ref = refs.next();
                    if(@ref.getEntity()== element){
                        return @ref;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Only the references of the diagram's first reference collection are returned.
        /// </summary>
        public static ReferenceEnumeration references(Entity diagramEntity){

            if(diagramEntity == null)
                return null;

            return ((Container)diagramEntity).childReferenceCollections().next().references();
        }




        /// <summary>
        /// Works depth first, adding each entity as a child of its parent's node; a null node
        /// starts a new tree and stores it in cutNodeHolder. Every entity in the subtree is cast to
        /// Container to reach its children.
        /// </summary>
        public static void TreeCut(Entity root, EntityNode node)
        {
            if(node == null )
            {
                InterchangeUtils.cutNodeHolder = new EntityNode(root);
                node = InterchangeUtils.cutNodeHolder;
            }
            else
            {
                node = node.addChild(root);
            }

            EntityEnumeration childs = ((Container)root).childEntities();

            while(childs.hasMoreElements()) {
                Entity aChild = childs.next();
                TreeCut(aChild, node);
            }
        }

        /// <summary>
        /// A null node starts at the root of the last cut. Each recorded entity is recreated under
        /// root with its old properties and registered under its recorded ID, and its children are
        /// then pasted under the new entity.
        /// </summary>
        public static void TreePaste(Entity root, EntityNode node)
        {
            // Setting this to true prints the entity's properties before creation, after creation
            // and after the update.
            bool debug = false;

            if (InterchangeUtils.cutNodeHolder == null)
                return;

            if (node == null)
                node = InterchangeUtils.cutNodeHolder;

            Entity element = node.getEntity();
            // Properties are copied out first because the entity is deleted at the end, and the
            // new entity is filled from this copy.
            java.util.Enumeration properties = XMI11Import.storeProperties(element).elements();

            if(debug)
            {
                Diagnostic.print("PASTE1: "+((PropertyMap)element).getPropertyValue("$name"));
                XMIElementImpl.showProperties(element);
            }

            string metaclass = element.getUniqueName().getMetaclass();

            if(((Container)root).canCreateChildEntity(metaclass, element))
            {
                string oldName = ((PropertyMap)element).getPropertyValue("$name");
                Entity newEntity = ((Container)root).createChildEntity(metaclass, element);
                if(debug)
                {
                    Diagnostic.print("PASTE2: "+((PropertyMap)newEntity).getPropertyValue("$name"));
                    XMIElementImpl.showProperties(newEntity);
                }

                XMI11Import.updateProperties(newEntity, properties, debug);

                if(debug)
                {
                    Diagnostic.print("PASTE3: "+((PropertyMap)newEntity).getPropertyValue("$name")+" : "+newEntity.isDeleted());
                    XMIElementImpl.showProperties(newEntity);
                }

                // Ties the ID recorded at cut time to the new entity.
                XMI11Import.addElement(node.getID(), newEntity);

                retargetTransitions(element, newEntity);

                java.util.Enumeration childs = node.getChilds();
                while(childs.hasMoreElements())
                {
                    EntityNode aChild = (EntityNode)childs.nextElement();
                    TreePaste(newEntity, aChild);
                }
            }

            // The original is deleted whether or not it could be recreated; when it could not, its
            // recorded children are not visited either.
            element.delete();
        }

        /// <summary>
        /// Moves every transition known to XMI11Import whose parent is the same object as oldEntity
        /// over to newEntity; does nothing when there are no transitions.
        /// </summary>
        private static void retargetTransitions(Entity oldEntity, Entity newEntity)
        {
            java.util.Enumeration trans = XMI11Import.getTransitions();
            if (trans != null)
            {
                while(trans.hasMoreElements())
                {
                    XMITransition transition = (XMITransition)trans.nextElement();
                    Entity parent = transition.getTransitionParent();
                    if(parent != null  && parent == oldEntity)
                        transition.setTransitionParent(newEntity);
                }
            }
        }

         /// <summary>
         /// Decoding an empty byte array throws UnsupportedEncodingException for an unknown
         /// encoding name, so getting through the decode shows the encoding is supported; for
         /// example, "UTF8" gives true.
         /// </summary>
         public static bool isSupportedEncoding(string enc)
        {
            bool supported = false;
            try {
                string enct = StringImpl.createString(new sbyte[0],enc);
                supported = true;
            } catch(java.io.UnsupportedEncodingException)
            {
                supported = false;
            }
            return supported;
        }


        /// <summary>
        /// Walks up from the element itself, so an element of the wanted metaclass is returned as
        /// is; returns null once the top is passed without a match.
        /// </summary>
        public static Element findParentElement(Element element, string metaclass)
        {
            if(element == null || metaclass == null)
                return null;

            string currMC = element.getUniqueName().getMetaclass();
            if(metaclass == currMC)
                return element;
            else
                return findParentElement(element.getParent(), metaclass);
        }

        public static ReferenceCollection findParentDiagram(Reference @ref)
        {
            return ModelSearchHelper.FindParentDiagram(@ref);
        }

        /// <summary>
        /// False when either element has no Project ancestor; otherwise true only when both nearest
        /// Project ancestors are equal.
        /// </summary>
        public static bool checkIfElementsInOneProject(Element first, Element second)
        {
            Element firstProj = findParentElement(first, "Project");
            Element secondProj = findParentElement(second, "Project");

            return (firstProj != null) && (secondProj != null) && firstProj.Equals(secondProj);
        }

        /// <summary>
        /// The result of the SCI lookup is cast to Entity.
        /// </summary>
        public static Entity findElementByFQN(string fqn, Entity anchor)
        {
            Entity ent = (Entity)SciHelperAccess.SciHelper.FindClassByFQName(fqn, anchor);
            return ent;
        }

    } // end of class InterchangeUtils
} // end of package
