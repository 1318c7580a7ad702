/*
 * Creates an element of the configured metaclass for a message and links the message to it. The
 * subject is walked up to its enclosing diagram, whose parent must be a Package or Project that
 * can hold the metaclass. CanApply checks that, and Apply creates the child there from the context
 * template, records it in CreatedEntity and writes its fully qualified name into the subject's
 * Instantiates property.
 */
using Elrevia.Together.DiagramBasics.Actions;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.Model.Elements;
using static Elrevia.Together.OpenAPI3.SCI.SciHelperAccess;

internal class CreateInstanceAction : BaseCreateNodeAction
{
    public CreateInstanceAction(AbstractAction.ActionInitializer initializer, string metaclass)
        : base(initializer, metaclass)
    {
    }

    /// <summary>
    /// Only inside a package or project that takes the metaclass.
    /// </summary>
    public override bool CanApply(IActionContext context)
    {
        bool retVal = false;

        Element sourceModelElement = GetRealSubject(context);
        Entity diagramType = this.GetEnclosingPackage(sourceModelElement);
        retVal = diagramType != null && diagramType.canCreateChildEntity(ElementMetaclass, null);

        return retVal;
    }

    public override bool Apply(IActionContext context)
    {
        bool retVal = false;

        Element sourceModelElement = GetRealSubject(context);
        Entity diagramType = this.GetEnclosingPackage(sourceModelElement);
        Entity template = context.Template;
        // diagramType is not null-checked here, so Apply depends on CanApply having found an
        // enclosing package.
        CreatedEntity = diagramType.createChildEntity(ElementMetaclass, template);
        if (CreatedEntity != null)
        {
            MethodSignatureRegex.FindDependencyTarget(sourceModelElement);
            sourceModelElement.setPropertyValue("Instantiates", SciHelper.GetElementFQN(CreatedEntity));
            retVal = true;
        }

        return retVal;
    }

    protected Entity GetEnclosingPackage(Element element)
    {
        Entity objectClass = null;

        // Climbs parents until the first ReferenceCollection, the diagram holding the element; if
        // there is none, the loop ends on null and the method returns null.
        while (element != null
            && !(element is ReferenceCollection))
        {
            element = element.getParent();
        }

        if (element != null)
        {
            Entity parent = element.getParent();
            if (parent != null)
            {
                string parentMetaclass = parent.getUniqueName().getMetaclass();
                // Only the diagram's direct parent is considered; a diagram owned by any other
                // metaclass yields null instead of searching further up.
                if ("Package".Equals(parentMetaclass)
                    || "Project".Equals(parentMetaclass))
                {
                    objectClass = parent;
                }
            }
        }

        return objectClass;
    }
}
