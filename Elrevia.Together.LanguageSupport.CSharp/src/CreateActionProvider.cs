/*
 * Builds the list of C# creation actions as soon as the provider is constructed. It adds six
 * action keys attached to the project level and one destructor action attached to classes, all
 * tagged with the csharp language.
 */
using Elrevia.Together.OpenAPI3.ModuleManager;
using Elrevia.Together.OpenAPI3.ModuleManager.Basics;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;

internal class CreateActionProvider : Elrevia.Together.OpenAPI3.ModuleManager.Basics.ActionExtensionProvider
{
  public CreateActionProvider()
  {
    this.addActions();
  }

  private void addActions()
  {
    string[] actions = new string[] { "$create_class", "$create_interface", "$create_struct", "$create_enum", "$create_delegate", "$create_package" };
    for (int key = 0; key < actions.Length; key++)
    {
      this.AddActionInfo(new Elrevia.Together.OpenAPI3.Actions.Utils.ActionInfo(actions[key], "Project", null, "csharp"));
    }

    this.AddActionInfo(new Elrevia.Together.OpenAPI3.Actions.Utils.ActionInfo("$create_destructor", "Class", null, "csharp"));
  }

}
