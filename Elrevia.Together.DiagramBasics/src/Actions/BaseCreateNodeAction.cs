/*
 * Creates a model entity of one fixed metaclass under a parent taken from the action context and,
 * when a diagram is present, adds a diagram reference for it. It then starts in-place editing on
 * the result. Apply clears two fields, the created entity and the reference to edit, and
 * CreateNode refills them. PostApply reads those fields, so it relies on Apply having run first on
 * the same instance. Derived classes can change the parent lookup, how the entity and reference
 * are created, and whether in-place editing starts.
 */
using System.Drawing;
using Elrevia.Together.DiagramBasics.Util;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.Browser;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Model.Utils;
using Elrevia.Together.OpenAPI3.ModelView;
using Elrevia.Together.OpenAPI3.Properties;
using Elrevia.Together.OpenAPI3.Resources;

namespace Elrevia.Together.DiagramBasics.Actions
{
	/// <summary>
	/// The base class for creating new elements.
	/// </summary>
    public class BaseCreateNodeAction : BaseDiagramAction, ICreateElementAction
    {
        /// <summary>
        /// Cleared at the start of every Apply, filled by CreateNode or by derived classes through
        /// CreatedEntity, and read by PostApply.
        /// </summary>
        Entity entityJustCreated;
        private Reference referenceForEdit;

        /// <summary>
        /// The metaclass that the action intends to create.
        /// </summary>
        private string stringCreatedMetaclass = null;

        /// <summary>
        /// When false, PostApply skips the diagram in-place editor and goes on to the browser case;
        /// derived classes set it through InvokeInplace.
        /// </summary>
        private bool boolInvokeInplace = true;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="initializer">
        /// The initilizer for a action.
        /// </param>
        /// <param name="metaclassToCreate">
        /// The metaclass that it is intended to create a instance of when executed.
        /// </param>
        public BaseCreateNodeAction(ActionInitializer initializer, string metaclassToCreate)
            : base(initializer)
        {
            stringCreatedMetaclass = metaclassToCreate;
        }

        public string ElementMetaclass
        {
            get
            {
                return stringCreatedMetaclass;
            }
        }

        public override bool CanApply(IActionContext context)
        {
            bool boolRetVal = false;

            Entity realParent = GetRealParent(context);
            if (realParent != null)
            {
                boolRetVal = realParent.canCreateChildEntity(
                     stringCreatedMetaclass, context.Template);
            }

            return boolRetVal;
        }

        public override bool Apply(IActionContext context)
        {
            bool boolRetVal = false;
            // Both results are cleared first, so a failed creation does not leave the previous
            // run's entity or reference for PostApply.
            entityJustCreated = null;
            referenceForEdit = null;
            Entity realParent = GetRealParent(context);

            if (realParent != null)
            {
                boolRetVal = this.CreateNode(realParent, context);
            }

            return boolRetVal;
        }

        public override void PostApply(IActionContext context)
        {
            //supports the inplace editing
            ReferenceCollection diag=context.Diagram;
            if (entityJustCreated!= null)
            {
                if (boolInvokeInplace)
                {
                    // The Diagram and External use areas end here whether or not a reference
                    // exists. An entity created without a reference there gets no editor at all.
                    if (context.UseArea == ActionUseArea.Diagram ||
                        context.UseArea == ActionUseArea.External)
                    {
                        if (this.referenceForEdit != null)
                            InplaceEditorManager.Instance.ShowInplaceEditor(diag.getUniqueName().getID(),
                                this.referenceForEdit.getUniqueName().getID());
                        return;
                    }
                }

                if (context.UseArea == ActionUseArea.Browser)
                {
                    //getting the language for specific elements
                    entityJustCreated.getPropertyValue("$language");

                    // When the tree shows diagram content and a reference exists, the reference's
                    // node is edited; otherwise the entity's node is edited.
                    int uid = ModelViewAccess.GetInstance().ModelViewTree.
                        ShowDiagramContent && this.referenceForEdit!=null ? 
                        this.referenceForEdit.getUniqueName().getID() : 
                        this.entityJustCreated.getUniqueName().getID();

                    ModelViewAccess.GetInstance().ModelViewTree.EditNode(uid);

                }
            }

        }


        protected virtual Entity GetRealParent(IActionContext context)
        {
            Entity entityParent = GetRealSubject(context);
            return entityParent;
        }

        /// <summary>
        /// Succeeds if either the entity or the reference was created. A reference is attempted
        /// only with a diagram, and only under the context subject when that subject is a
        /// Reference; otherwise CreateReference receives null and returns null.
        /// </summary>
        protected bool CreateNode(Entity parent, IActionContext context)
        {
            ReferenceCollection diagram = context.Diagram;
            Entity template = context.Template;

            entityJustCreated = CreateEntity(parent, stringCreatedMetaclass, template);

            if (null != diagram)
            {
                // Rectangle.Empty is kept when "$bounds" is missing or is not a Rectangle, and
                // then CreateReference saves no bounds.
                Rectangle boundsRect = Rectangle.Empty;
                object obj=context.GetParameter("$bounds");
                if(obj is Rectangle)
                {
                    boundsRect = (Rectangle)obj;
                }
                referenceForEdit = this.CreateReference(entityJustCreated,
                    context.Subject as Reference, boundsRect);
            }

            return (referenceForEdit != null) || (entityJustCreated != null);
        }

        protected virtual Entity CreateEntity(Entity parent, string metaclass,
                                                    Entity template)
        {
            return (parent.createChildEntity(metaclass, template));
        }

        protected virtual Reference CreateReference(Entity entity,
                                                     Reference parentReference,
                                                     Rectangle bounds)
        {
            Reference templateReference = null;

            if (entity != null && parentReference != null)
            {
                templateReference = parentReference.addReference(entity, null);
                // Rectangle.IsEmpty holds only when X, Y, width and height are all zero, so bounds
                // at (10, 20) with zero size are still saved.
                if (templateReference != null && !bounds.IsEmpty)
                {
                    DesignPropUtil.SaveReferenceBounds(templateReference,
                        bounds);
                }
            }
            return templateReference;
        }

        /// <summary>
        /// Lets derived classes read or replace the entity that PostApply opens for editing.
        /// </summary>
        protected Entity CreatedEntity
        {
            get
            {
                return entityJustCreated;
            }
            set
            {
                entityJustCreated = value;
            }
        }

        protected bool InvokeInplace
        {
            set
            {
                boolInvokeInplace = value;
            }
        }
    }
}
