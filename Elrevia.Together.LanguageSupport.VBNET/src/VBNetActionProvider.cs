/*
 * Registers which actions the VB.NET module offers on which element kinds. The constructor runs
 * MakeActions once. Every entry goes through AddActionInfo, inherited from
 * ActionExtensionProvider, as an ActionInfo that pairs an action ID with a target kind. Generic
 * editing and creation actions are bound to Module without a language. VB-specific creation
 * actions for interfaces, projects, packages, diagrams, classes and modules carry the vbnet
 * language tag.
 */
using Elrevia.Together.OpenAPI3.ModuleManager.Basics;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;
internal class VBNetActionProvider : ActionExtensionProvider
{
  public VBNetActionProvider()
  {
    MakeActions();
  }
  private void MakeActions()
  {
    // Generic actions offered on a Module element; the array is reused below for the Project list.
    string[] actions;
    actions = new string[] {
      "$copy", 
      "$cut", 
      "$paste", 
      "$delete", 
      "$add_as_shortcut", 
      "$rename_element", 
      "$select_element_in_model_view", 
      "$show_elements_on_diagram", 
      "$delete_from_view", 
      "$paste_shortcut", 
      "$paste_shortcut", 
      "$optimize_selected_size", 
      "$hyperlinks", 
      "$open_source", 
      "$create_class", 
      "$create_interface", 
      "$create_enum", 
      "$create_delegate", 
      "$create_attribute", 
      "$create_operation", 
      "$create_property", 
      "$create_static_constructor"
    }
    ;
    int i;
    for (i = 0; (i < actions.Length); i = (i + 1))
    {
      // Two-argument form: these entries give no language, unlike the registrations that follow.
      AddActionInfo(new ActionInfo(actions[i], "Module"));
    }
    // From here on, every registration passes "vbnet" as the language.
    AddActionInfo(new ActionInfo("$create_class", "Interface", null, "vbnet"));
    AddActionInfo(new ActionInfo("$create_interface", "Interface", null, "vbnet"));
    AddActionInfo(new ActionInfo("$create_enum", "Interface", null, "vbnet"));
    AddActionInfo(new ActionInfo("$create_delegate", "Interface", null, "vbnet"));
    AddActionInfo(new ActionInfo("$create_module", "Project", null, "vbnet"));
    AddActionInfo(new ActionInfo("$create_module", "Package", null, "vbnet"));
    AddActionInfo(new ActionInfo("$create_module", "Class Diagram", null, "vbnet"));
    AddActionInfo(new ActionInfo("$create_module", "Package Diagram", null, "vbnet"));
    // Subroutine creation is offered on classes, interfaces and modules.
    AddActionInfo(new ActionInfo("$create_subroutine", "Class", null, "vbnet"));
    AddActionInfo(new ActionInfo("$create_subroutine", "Interface", null, "vbnet"));
    AddActionInfo(new ActionInfo("$create_subroutine", "Module", null, "vbnet"));
    // Delegate-as-function creation covers packages, both diagram kinds, classes, interfaces and
    // modules.
    AddActionInfo(new ActionInfo("$create_delegate_as_function", "Package", null, "vbnet"));
    AddActionInfo(new ActionInfo("$create_delegate_as_function", "Class Diagram", null, "vbnet"));
    AddActionInfo(new ActionInfo("$create_delegate_as_function", "Package Diagram", null, "vbnet"));
    AddActionInfo(new ActionInfo("$create_delegate_as_function", "Class", null, "vbnet"));
    AddActionInfo(new ActionInfo("$create_delegate_as_function", "Interface", null, "vbnet"));
    AddActionInfo(new ActionInfo("$create_delegate_as_function", "Module", null, "vbnet"));
    // Reassigning actions replaces the Module list; these six creation actions are bound to
    // Project with the vbnet tag.
    actions = new string[] {
      "$create_class", 
      "$create_interface", 
      "$create_enum", 
      "$create_delegate", 
      "$create_package", 
      "$create_module"
    }
    ;
    for (i = 0; (i < actions.Length); i = (i + 1))
    {
      AddActionInfo(new ActionInfo(actions[i], "Project", null, "vbnet"));
    }
  }
}
