/*
 * Creates an interaction diagram tagged with ViewType "Sequence", which is the value
 * ConditionalBlockAction checks before enabling itself. The default name comes from resources.
 */
using System;
using Elrevia.Together.DiagramBasics.Actions;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.Resources;

internal class SequenceDiagramAction : BaseCreateDiagramAction
{
    public SequenceDiagramAction(AbstractAction.ActionInitializer initializer)
        : base(initializer, "Interaction Diagram")
    {
    }

    public override string DefaultName
    {
        get
        {
            ResourceKey key = new ResourceKey();
            key.Metaclass = ElementMetaclass;
            key.Type = ResourceType.ELEMENT;
            key.Viewtype = "Sequence";
            // Looks up an element resource for this metaclass and the Sequence view type; the
            // as-cast gives null if the entry is missing or is not a string.
            String defaultName = ResourcesAccess.ResManager.GetObject(key) as String;
            return defaultName;
        }
    }

    public override bool Apply(IActionContext context)
    {
        this.AddElementPropertyToContext(context, "ViewType", "Sequence");
        return base.Apply(context);
    }
}
