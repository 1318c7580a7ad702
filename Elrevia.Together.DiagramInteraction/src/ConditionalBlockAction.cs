/*
 * Adds a conditional block to a sequence diagram. Apply asks the user for a statement type and
 * decides whether in-place editing follows. It then derives order numbers from the vertical
 * position of the drop point and stores all three values as element properties before base.Apply
 * creates the node.
 */
using System;
using System.Drawing;
using Elrevia.Together.DiagramBasics.Actions;
using Elrevia.Together.DiagramInteraction.Actions;
using Elrevia.Together.DiagramInteraction.Util;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Actions.ToolBox;

internal class ConditionalBlockAction : BaseCreateNodeActionWithSpecColors, IToolboxActionState
{
    public ConditionalBlockAction(AbstractAction.ActionInitializer initializer)
        : base(initializer, "Conditional Block", Color.FromArgb(127, 127, 127), Color.Empty)
    {
    }

    #region IToolboxActionState Members

    public bool IsEnabled(IActionContext context)
    {
        // With no context or no diagram the tool stays enabled; otherwise ViewType must be exactly
        // "Sequence", so a missing property disables it.
        bool enabled = true;

        if (context != null)
        {
            ReferenceCollection diagram = context.Diagram;
            if (diagram != null)
            {
                String viewtype = diagram.getPropertyValue("ViewType");
                enabled = "Sequence".Equals(viewtype);
            }
        }

        return enabled;
    }

    #endregion

    public override bool Apply(IActionContext context)
    {
        System.Windows.Forms.DialogResult dialogResult;

        StatementTypeChooser stmtTypeChooser = new StatementTypeChooser();
        stmtTypeChooser.setValue("if");
        dialogResult = stmtTypeChooser.ShowDialog();
        if (dialogResult != System.Windows.Forms.DialogResult.OK)
        {
            stmtTypeChooser.Dispose();
            InvokeInplace = false;
            return false;
        }

        String statementType = stmtTypeChooser.getValue();
        stmtTypeChooser.Dispose();
        // The default, else, finally and try types skip the in-place editor; any other chosen type
        // opens it.
        InvokeInplace = !statementType.Equals("default")
            && !statementType.Equals("else")
            && !statementType.Equals("finally")
            && !statementType.Equals("try");

        IDiagramService service = DiagramManagerAccess.Manager.getDiagram(context.Diagram.getUniqueName().getID());
        // The "$bounds" parameter must hold a Rectangle; its top-left Y is the vertical position
        // used for ordering.
        Point pt = ((Rectangle)context.GetParameter("$bounds")).Location;
        Entity realSubj = GetRealSubject(context);

        Int32 orderNumber = InteractionToolUtil.defineMessageOrderEnt(realSubj, service, pt.Y);
        // OrderNumber is one below the message order found at Y. If the lookup returns 4, the
        // stored value is 3, and that 3 also feeds the statement order lookup.
        orderNumber--;
        Int32 stmtOrderNumber = InteractionToolUtil.defineStatementOrderEnt(realSubj, pt.Y, orderNumber, service);

        AddElementPropertyToContext(context, "StatementType", statementType);
        AddElementPropertyToContext(context, "OrderNumber", orderNumber.ToString());
        AddElementPropertyToContext(context, "StmtOrderNumber", stmtOrderNumber.ToString());
        return base.Apply(context);
    }
}
