/*
 * Creates a new operation in the class linked to a message and binds the message to it; subclasses
 * pass another metaclass such as "Constructor". CanApply requires a writable message whose linked
 * class accepts the metaclass. Apply first lets PrepareContext add properties to the context, then
 * creates the child from the context template. It shapes the child from the message's signature
 * text when that text matches, and finally rewrites the message's Operation text from the new
 * operation.
 */
using System;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.Model.Elements;

internal class CreateOperationAction : ChooseOperationAction
{
    /// <summary>
    /// Metaclass of the created child; it defaults to "Operation" and is fixed at construction.
    /// </summary>
    private string metaclass;

    public CreateOperationAction(AbstractAction.ActionInitializer initializer)
        : this(initializer, "Operation")
    {
    }

    protected CreateOperationAction(AbstractAction.ActionInitializer initializer, string metaclass)
        : base(initializer)
    {
        this.metaclass = metaclass;
    }

    public override bool CanApply(IActionContext context)
    {
        bool retVal = false;

        Entity msg = GetRealSubject(context);
        if (msg != null
            && !Boolean.TrueString.Equals(msg.getPropertyValue("ReadOnly")))
        {
            Entity container = MethodSignatureRegex.FindClassOfLinkedObject(msg);
            if (container != null)
            {
                retVal = container.canCreateChildEntity(GetMetaclass(), null);
            }
        }

        return retVal;
    }

    /// <summary>
    /// True when the operation was created and bound to the message.
    /// </summary>
    public override bool Apply(IActionContext context)
    {
        bool retVal = false;

        // Runs before createChildEntity so that properties added to the context are in place when
        // the child is created.
        this.PrepareContext(context);

        Entity msg = GetRealSubject(context);
        // GetTargetContainer returns null whenever msg is null, so msg is non-null inside the
        // check below.
        Entity cls = GetTargetContainer(context);
        if (cls != null)
        {
            Entity createdOper = cls.createChildEntity(GetMetaclass(), context.Template);
            if (createdOper != null)
            {
                // The signature text on the message is unquoted before matching. When it does not
                // match, the new operation is left as created, but the message text is still
                // replaced.
                string operation = msg.getPropertyValue("Operation");
                string simpleName = MethodSignatureRegex.UnquoteName(operation);
                if (MethodSignatureRegex.IsMatchingMethodSignature(createdOper, simpleName)) {
                    MethodSignatureRegex.UpdateMethodFromSignature(createdOper, simpleName);
                }
                msg.setPropertyValue("Operation", MethodSignatureRegex.GetMethodDisplayName(createdOper, true, true));
                retVal = true;
            }
        }

        return retVal;
    }

    protected virtual void PrepareContext(IActionContext context)
    {
        AddElementPropertyToContext(context, "Visibility", "public");
    }

    protected Entity GetTargetContainer(IActionContext context)
    {
        Entity retVal = null;

        Entity msg = GetRealSubject(context);
        if (msg != null)
        {
            retVal = MethodSignatureRegex.FindClassOfLinkedObject(msg);
        }

        return retVal;
    }

    protected string GetMetaclass()
    {
        return metaclass;
    }
}
