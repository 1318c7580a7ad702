/*
 * Lets the user bind a message to an existing operation. Apply resolves the message's activation
 * object and dependency target and shows ChooseOperationDlg for them. On OK it stores the chosen
 * operation's unique id in the message's OperationId property.
 */
using System.Windows.Forms;

using Elrevia.Together.DiagramInteraction.Actions;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.Model.Elements;

internal class ChooseOperationAction : EntityActionBase
{
    public ChooseOperationAction(AbstractAction.ActionInitializer initializer)
        : base(initializer)
    {
    }

    public override bool Apply(IActionContext context)
    {
        bool retVal = false;

        Entity msg = GetRealSubject(context);
        if (msg != null)
        {
            Entity cold = MethodSignatureRegex.GetActivationObject(msg);
            if (cold != null)
            {
                Entity classifier = MethodSignatureRegex.GetDependencyTarget(msg);
                ChooseOperationDlg dlg = new ChooseOperationDlg(cold, classifier);
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    Entity oper = dlg.SelectedElement as Entity;
                    // Cancel, or a selection that is not an Entity, leaves OperationId unchanged.
                    if (oper != null)
                    {
                        msg.setPropertyValue("OperationId", oper.getUniqueName().getID().ToString());
                    }
                }
                // The dialog is disposed whether or not a choice was made.
                dlg.Dispose();
            }
        }

        return retVal;
    }
}
