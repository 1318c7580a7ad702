/*
 * Registers one documentation-generation action and the menu group it belongs to with the host's
 * action framework.
 */
using System.Drawing;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.ModuleManager.Basics;

internal class GenDocActionProvider : ActionExtensionProvider
{
	public GenDocActionProvider():base()
	{
		base.AddAction(CreateGenerateDocumentationAction());
		// The new group is placed under $export and is the group that
		// CreateGenerateDocumentationAction puts its action in.
		base.AddActionGroup(new Elrevia.Together.OpenAPI3.Actions.Utils.ActionGroup("$gen_doc_group", 0x0A, "$export"));
	}

	/// <summary>
	/// The action takes its short text and small image from resources and appears in diagram menus.
	/// It applies to projects, packages and the eight diagram kinds listed below.
	/// </summary>
	private IAction CreateGenerateDocumentationAction()
	{
		ActionUIDescriptor actionUIDescriptorEx = new ActionUIDescriptor("$gen_doc_group", 0x01);
		actionUIDescriptorEx.SetUIResourceText(ActionUIResource.ShortText, base.ResProvider.GetString("menu_text_generate_documentation"));
		actionUIDescriptorEx.SetUIResourceImage(ActionUIResource.SmallImage, (Image)base.ResProvider.GetBitmap("mn_gendoc"));
		AbstractAction.ActionInitializer init = new AbstractAction.ActionInitializer("$generate_documentation", (IActionUIDescriptorEx)actionUIDescriptorEx);
		init.UseAreas.Add((object)ActionUseArea.DiagramMenus);
		init.Subjects.Add("Project");
		init.Subjects.Add("Package");
		init.Subjects.Add("Activity Diagram");
		init.Subjects.Add("Class Diagram");
		init.Subjects.Add("Package Diagram");
		init.Subjects.Add("Component Diagram");
		init.Subjects.Add("Deployment Diagram");
		init.Subjects.Add("Interaction Diagram");
		init.Subjects.Add("State Diagram");
		init.Subjects.Add("Use Case Diagram");
		return new GenerateDocumentationAction(init);
	}
}
