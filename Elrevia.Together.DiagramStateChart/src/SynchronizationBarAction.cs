/*
 * Creates synchronization bar nodes: the shared action writes an "$orientation" element property
 * of "horizontal" or "vertical" into the context, then hands creation to the base action, and two
 * subclasses only fix that orientation.
 */
using System.Drawing;

using Elrevia.Together.DiagramBasics.Actions;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;

internal class SynchronizationBarAction : BaseCreateNodeActionWithSpecColors {

    /// <summary>
    /// Set once in the constructor and read on each Apply call.
    /// </summary>
    private bool isHorizontal;

    public SynchronizationBarAction(Elrevia.Together.OpenAPI3.Actions.Utils.AbstractAction.ActionInitializer initializer, bool horizontal)
        : base(initializer, "Synchronization Bar",
               Color.Black, Color.Empty) {
        this.isHorizontal = horizontal;
    }

    public override bool Apply(Elrevia.Together.OpenAPI3.Actions.IActionContext context) {
        string value = this.isHorizontal ? "horizontal" : "vertical";
        // Added before base.Apply, so the property is already in the context when the base action
        // runs.
        base.AddElementPropertyToContext(context, "$orientation", value);
        return base.Apply(context);
    }
}

internal class HorizontalSynchronizationBarAction : SynchronizationBarAction {
    /// <summary>
    /// Passes true, so Apply records "horizontal".
    /// </summary>
    public HorizontalSynchronizationBarAction(Elrevia.Together.OpenAPI3.Actions.Utils.AbstractAction.ActionInitializer initializer)
        : base(initializer, true) {
    }
}

internal class VerticalSynchronizationBarAction : SynchronizationBarAction {
    /// <summary>
    /// Passes false, so Apply records "vertical".
    /// </summary>
    public VerticalSynchronizationBarAction(Elrevia.Together.OpenAPI3.Actions.Utils.AbstractAction.ActionInitializer initializer)
        : base(initializer, false) {
    }
}
