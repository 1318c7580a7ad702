/*
 * Registers the XMI menu entries with the action framework. The constructor adds an action group
 * for XMI operations, placed under the group "$export" with the number 20. It then adds one export
 * action and one import action, each built by a factory method. Each factory fills an
 * ActionUIDescriptor in that group with text looked up by resource key and wraps it in an
 * ActionInitializer with the action's id. It also limits the action to the Browser and CodeEditor
 * areas and to nine subject kinds before handing the initializer to the action class.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using System.Diagnostics;
using Elrevia.Together.XMIExchange.Actions;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.XMIExchange.Actions {
  /// <summary>
  /// Action extension provider of the XMI Import/Export Module. It adds
  /// the XMI action group to the export group and provides the Import
  /// and Export commands in it.
  /// </summary>
  public class XMIActionsExtensionProvider :  
        Elrevia.Together.OpenAPI3.ModuleManager.Basics.ActionExtensionProvider {

    private Elrevia.Together.OpenAPI3.Actions.IAction CreateExportAction() {
      // The export action passes 1 and the import action 2 as the descriptor's numeric argument,
      // and both share XMI_GROUP.
      Elrevia.Together.OpenAPI3.Actions.Utils.ActionUIDescriptor actionDescription 
      = new Elrevia.Together.OpenAPI3.Actions.Utils.ActionUIDescriptor(XMIActionGroup.XMI_GROUP, 
      1);
      // Only the display text is set here; unlike the import action, export gets no description
      // resource.
      actionDescription.SetUIResourceText(
      Elrevia.Together.OpenAPI3.Actions.ActionUIResource.DisplayText, 
      ResProvider.GetString(XMIItemText.EXPORT_PROJECT_TO_XMI));

      Elrevia.Together.OpenAPI3.Actions.Utils.AbstractAction.ActionInitializer initializer 
      = new Elrevia.Together.OpenAPI3.Actions.Utils.AbstractAction.ActionInitializer(
      XMIAction.XMI_EXPORT, actionDescription);

      initializer.UseAreas.Add(Elrevia.Together.OpenAPI3.Actions.ActionUseArea.Browser);
      initializer.UseAreas.Add(
        Elrevia.Together.OpenAPI3.Actions.ActionUseArea.CodeEditor);
      // This subject list is repeated word for word in CreateImportAction, so change both together
      // to keep the two actions available on the same subjects.
      initializer.Subjects.Add("Project");
      initializer.Subjects.Add("Class Diagram");
      initializer.Subjects.Add("Package Diagram");
      initializer.Subjects.Add("Activity Diagram");
      initializer.Subjects.Add("Component Diagram");
      initializer.Subjects.Add("Deployment Diagram");
      initializer.Subjects.Add("Interaction Diagram");
      initializer.Subjects.Add("State Diagram");
      initializer.Subjects.Add("Use Case Diagram");
      Elrevia.Together.OpenAPI3.Actions.IAction firstAction = 
        new XMIExportAction(initializer);
      return firstAction;
    } // end CreateExportAction

    private Elrevia.Together.OpenAPI3.Actions.IAction CreateImportAction() {
      Elrevia.Together.OpenAPI3.Actions.Utils.ActionUIDescriptor actionDescription 
                    = new Elrevia.Together.OpenAPI3.Actions.Utils.ActionUIDescriptor(
                      XMIActionGroup.XMI_GROUP, 2);
      actionDescription.SetUIResourceText(
        Elrevia.Together.OpenAPI3.Actions.ActionUIResource.DisplayText, 
        ResProvider.GetString(
          XMIItemText.IMPORT_PROJECT_FROM_XMI));

      // Import also gets a description, looked up by a literal key rather than an XMIItemText
      // constant.
      actionDescription.SetUIResourceText(
        Elrevia.Together.OpenAPI3.Actions.ActionUIResource.Description, 
        ResProvider.GetString("action_description_xmi_import"));

      Elrevia.Together.OpenAPI3.Actions.Utils.AbstractAction.ActionInitializer initializer 
        = new Elrevia.Together.OpenAPI3.Actions.Utils.AbstractAction.ActionInitializer(
          XMIAction.XMI_IMPORT, 
          actionDescription);

      initializer.UseAreas.Add(Elrevia.Together.OpenAPI3.Actions.ActionUseArea.Browser);
      initializer.UseAreas.Add(
          Elrevia.Together.OpenAPI3.Actions.ActionUseArea.CodeEditor);
      initializer.Subjects.Add("Project");
      initializer.Subjects.Add("Class Diagram");
      initializer.Subjects.Add("Package Diagram");
      initializer.Subjects.Add("Activity Diagram");
      initializer.Subjects.Add("Component Diagram");
      initializer.Subjects.Add("Deployment Diagram");
      initializer.Subjects.Add("Interaction Diagram");
      initializer.Subjects.Add("State Diagram");
      initializer.Subjects.Add("Use Case Diagram");
      
      Elrevia.Together.OpenAPI3.Actions.IAction firstAction 
        = new XMIImportAction(initializer);
      return firstAction;
    } // end CreateImportAction


    public XMIActionsExtensionProvider() {

      XMIActionsExtensionProvider provider_ = this;

      // The group is registered before the actions that name it through XMI_GROUP, and its parent
      // is the group with id "$export".
      AddActionGroup(
        new Elrevia.Together.OpenAPI3.Actions.Utils.ActionGroup(
        XMIActionGroup.XMI_GROUP, 
        20, 
        "$export"
        ));

      // create the export action descriptor
      AddAction(provider_.CreateExportAction());

      // create the import action descriptor
      AddAction(provider_.CreateImportAction());
      
    }
  } // end of XMIActionsExtensionProvider

} // end of namespace Elrevia.Together.XMIExchange.Actions
