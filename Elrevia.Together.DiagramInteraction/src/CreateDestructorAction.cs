/*
 * Reuses the constructor-creation flow to add a destructor to the class linked to a message, only
 * when that class's $language property is "csharp". Its check replaces the constructor rule: any
 * container may get a destructor as long as it has none yet and the message accepts Destruction =
 * True. No Visibility is added to the context before creation.
 */
using System;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;

internal class CreateDestructorAction : CreateConstructorAction
{
    public CreateDestructorAction(AbstractAction.ActionInitializer initializer)
        : base(initializer, "Destructor")
    {
    }

    public override bool IsApplicable(IActionContext context)
    {
        bool retVal = false;

        if (base.IsApplicable(context))
        {
            Entity objClass = this.GetTargetContainer(context);
            if (objClass != null
                && "csharp" == objClass.getPropertyValue("$language"))
            {
                retVal = true;
            }
        }

        return retVal;
    }

    protected override bool DoCustomCheck(Entity objClass, IActionContext context)
    {
        bool retVal = false;

        Entity msg = GetRealSubject(context);
        if (msg != null)
        {
            // For example, a class that already holds a non-deleted Destructor child fails here
            // even when the message can take Destruction.
            retVal = !this.HasDestructor(objClass) && msg.canSetPropertyValue("Destruction", Boolean.TrueString);
        }

        return retVal;
    }

    protected override void PrepareContext(IActionContext context)
    {
        // Do not have visibility
    }

    /// <summary>
    /// Same scan as HasConstructor but matching the Destructor metaclass; deleted children are
    /// ignored.
    /// </summary>
    private bool HasDestructor(Entity objectClass)
    {
        bool retVal = false;

        EntityEnumeration iter = objectClass.childEntities();
        while (iter.hasMoreElements())
        {
            Entity child = iter.next();
            if (!child.isDeleted()
                && "Destructor".Equals(child.getUniqueName().getMetaclass()))
            {
                retVal = true;
                break;
            }
        }

        return retVal;
    }
}
