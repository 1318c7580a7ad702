/*
 * Specialises operation creation for constructors on the class linked to a message. IsApplicable
 * requires the inherited activation check to pass and that class to accept a child of this
 * metaclass. CanApply requires the inherited read-only and container check and then DoCustomCheck.
 * DoCustomCheck and PrepareContext are the hooks the destructor subclass overrides, while Apply is
 * inherited from CreateOperationAction.
 */
using System;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;

internal class CreateConstructorAction : CreateOperationAction
{
    public CreateConstructorAction(AbstractAction.ActionInitializer initializer)
        : base(initializer, "Constructor")
    {
    }

    /// <summary>
    /// Lets subclasses reuse these checks for another metaclass, as the destructor action does with
    /// "Destructor".
    /// </summary>
    protected CreateConstructorAction(AbstractAction.ActionInitializer initializer, string metaclass)
        : base(initializer, metaclass)
    {
    }

    public override bool IsApplicable(IActionContext context)
    {
        bool retVal = false;

        if (base.IsApplicable(context))
        {
            Entity objClass = base.GetTargetContainer(context);
            if (objClass != null && objClass.canCreateChildEntity(GetMetaclass(), null)) {
                retVal = true;
            }
        }

        return retVal;
    }

    public override bool CanApply(IActionContext context)
    {
        bool retVal = false;

        if (base.CanApply(context))
        {
            Entity objClass = base.GetTargetContainer(context);
            if (objClass != null)
            {
                retVal = DoCustomCheck(objClass, context);
            }
        }

        return retVal;
    }

    protected virtual bool DoCustomCheck(Entity objClass, IActionContext context)
    {
        bool retVal = false;

        Entity msg = GetRealSubject(context);
        if (msg != null
            && msg.canSetPropertyValue("Creation", Boolean.TrueString))
        {
            retVal = true;
            // Only Module containers are limited to one constructor; any other container may
            // receive more constructors.
            if (objClass != null
                && "Module".Equals(objClass.getUniqueName().getMetaclass()))
            {
                retVal = !this.HasConstructor(objClass);
            }
        }

        return retVal;
    }

    protected override void PrepareContext(IActionContext context)
    {
        Entity type = base.GetTargetContainer(context);
        // Module members get no Visibility entry, while every other container gets a public
        // constructor.
        if (type != null
            && !"Module".Equals(type.getUniqueName().getMetaclass()))
        {
            AddElementPropertyToContext(context, "Visibility", "public");
        }
    }

    private bool HasConstructor(Entity objectClass)
    {
        bool retVal = false;

        EntityEnumeration iter = objectClass.childEntities();
        while (iter.hasMoreElements())
        {
            Entity child = iter.next();
            // Deleted children are skipped, so a removed constructor does not block creating a new
            // one.
            if (!child.isDeleted()
                && "Constructor".Equals(child.getUniqueName().getMetaclass()))
            {
                retVal = true;
                break;
            }
        }

        return retVal;
    }
}
