/*
 * Registers two menu actions with the action extension framework and implements them. The
 * constructor builds each action from a UI descriptor, which carries a group name, an ordering
 * value and localized menu text, and from an initializer that names the action id and limits it to
 * the menu. Both actions return true from Apply and do their work in PostApply. One opens a dialog
 * and passes the chosen project support states to the IDE client service. The other finds the
 * model element under the caret of the active document and selects it in the model view.
 */
using System;
using System.Text;
using Elrevia.Together.OpenAPI3.ModuleManager.Basics;
using Elrevia.Together.OpenAPI3.Notify;
using Elrevia.Together.OpenAPI3.Actions;
using System.Windows.Forms;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.ModelView;
using EnvDTE;
using Elrevia.Together.OpenAPI3.ServiceProvider;
using Elrevia.SCI;
using Elrevia.Together.InternalAPI.IDEInterop;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.SCI;
using Elrevia.Together.OpenAPI3.IDECore;
using Elrevia.Together.InternalAPI.Util.Persistence;

class ModelActionProvider : ActionExtensionProvider
{
    public ModelActionProvider()
        : base()
    {
        this.AddAction(this.createActionModelSupportSynchronizeModelView());
        this.AddAction(this.createActionModelSupportChange());
    }

    IAction createActionModelSupportSynchronizeModelView()
    {
        // Placed in the $ide_te_group group, while the dialog action goes to $ide_global_group;
        // the menu text comes from the provider's resources.
        ActionUIDescriptor oActionDescriptor = new ActionUIDescriptor("$ide_te_group", 10);
        oActionDescriptor.SetUIResourceText(ActionUIResource.DEFAULT, base.ResProvider.GetString("menu_text_synchronize_model_view"));

        AbstractAction.ActionInitializer oActionInitializer = new AbstractAction.ActionInitializer("$synchronize_model_view", oActionDescriptor);

        // Where this action can be displayed

        oActionInitializer.UseAreas.Add(ActionUseArea.MENU);
        return new SynchronizeModelViewAction(oActionInitializer);
    }

    IAction createActionModelSupportChange()
    {
        ActionUIDescriptor oActionDescriptor = new ActionUIDescriptor("$ide_global_group", 10);
        oActionDescriptor.SetUIResourceText(ActionUIResource.DEFAULT, base.ResProvider.GetString("menu_text_model_support_dialog"));

        AbstractAction.ActionInitializer oActionInitializer = new AbstractAction.ActionInitializer("$model_support_dialog", oActionDescriptor);

        // Where this action can be displayed

        oActionInitializer.UseAreas.Add(ActionUseArea.MENU);
        return new ModelSupportDialogAction(oActionInitializer);
    }
}
class ModelSupportDialogAction : AbstractAction
{

    public ModelSupportDialogAction(AbstractAction.ActionInitializer initializer)
        : base(initializer)
    {
    }

    public override bool Apply(IActionContext context)
    {
        return true;
    }

    public override void PostApply(IActionContext context)
    {
        // The dialog is modal and only OK applies its state, so cancelling leaves project support
        // unchanged.
        ModelSupportDialog dlg = new ModelSupportDialog();

        if (dlg.ShowDialog() == DialogResult.OK)
        {
            System.Collections.Specialized.StringCollection newState = dlg.getProjectStates();
            IdeClientService.Instance.UpdateProjectSupportState(newState);
        }
    }

    public override bool IsApplicable(IActionContext objContext)
    {
        //Return false if there are currently no opened projects.
        return (Elrevia.Together.OpenAPI3.IDECore.IdeCoreAccess.ProjectManager.IdeGroup.ProjectCount > 0);
    }
}
class SynchronizeModelViewAction : AbstractAction
{

    public SynchronizeModelViewAction(AbstractAction.ActionInitializer initializer)
        : base(initializer)
    {
    }

    /// <summary>
    /// Returning true leaves all the work to PostApply.
    /// </summary>
    public override bool Apply(IActionContext context)
    {
        return true;
    }

    public override void PostApply(IActionContext context)
    {
        // Any exception ends the action without feedback, for example a NullReferenceException
        // when no document is active.
        try
        {
            // External changes are synchronized before the lookup, so the search runs against the
            // updated model.
            ModelAccess.getInstance().synchronizeExternalChanges();
            _DTE dte = (_DTE)ServiceProvider.Instance.GetService(typeof(_DTE));

            TextSelection selection = (TextSelection)dte.ActiveDocument.Selection;
            // The project of the active document decides which SCI project is searched; when none
            // matches, nothing is selected and the model explorer is not shown.
            String projectName = IdeService.Instance.GetActiveDocumentProjectName();

            SciProject sciProject = SciHelperAccess.SciHelper.FindSciProject(projectName);
            if (sciProject != null)
            {
                SciFile sciFile = sciProject.FindFile(dte.ActiveDocument.FullName);
                // AbsoluteCharOffset counts from 1, so subtracting 1 gives a zero-based offset at
                // the start of the selection; with the caret before the first character the offset
                // is 0. The most specific object covering that offset is requested.
                SciObject sciObject = sciFile.ObjectAtPosition(SciObjectAtPositionLevel.MOST_SPECIFIC, selection.TopPoint.AbsoluteCharOffset - 1);

                // The element mapped from the source object is selected in the model tree by its
                // unique ID, and then the model explorer is shown.
                Element node = SciHelperAccess.SciHelper.FindModelNode(sciObject);
                ((IModelTree)ModelViewAccess.GetInstance().ModelViewTree).Selection.SetSelection(node.getUniqueName().getID());

                IdeService.Instance.ShowModelExplorer(true);
            }

        }
        catch (System.Exception)
        {
        }
    }

    /// <summary>
    /// Always shown; whether it is enabled is decided by CanApply.
    /// </summary>
    public override bool IsApplicable(IActionContext objContext)
    {
        return true;
    }

    /// <summary>
    /// Enabled only when the active document belongs to a project known to the model.
    /// </summary>
    public override bool CanApply(IActionContext objContext)
    {
        // Runs on every enablement check, so each query also synchronizes external changes.
        ModelAccess.getInstance().synchronizeExternalChanges();
        _DTE dte = (_DTE)ServiceProvider.Instance.GetService(typeof(_DTE));
        if (dte.ActiveDocument == null)
            return false;

        TextSelection selection = (TextSelection)dte.ActiveDocument.Selection;
        string projectName = IdeService.Instance.GetActiveDocumentProjectName();

        SciProject sciProject = SciHelperAccess.SciHelper.FindSciProject(projectName);
        return sciProject != null;

    }
}
