/*
 * A context-menu action, offered on class and package diagrams for diagram, class and interface
 * subjects, that opens the PIM-to-PSM transformation dialog for the current diagram.
 */
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;

internal class TransformPimToPsmAction : PatternActionBase
{
	public TransformPimToPsmAction() {
		AbstractAction.ActionInitializer initializer = CreateInitializer();
		base.Initialize(initializer);
	}

	private AbstractAction.ActionInitializer CreateInitializer() {
		AbstractAction.ActionInitializer initializer = new AbstractAction.ActionInitializer();
		ActionUIDescriptor descriptor = new ActionUIDescriptor("$patterns", 55);
		descriptor.SetUIResourceText(ActionUIResource.Text, "Transform PIM to PSM...");
		descriptor.SetUIResourceText(ActionUIResource.Description, "Transform PIM to PSM dialog");
		initializer.UIDescriptor = descriptor;
		initializer.Id = "$pattern_transform_pim2psm";
		// Registered as Normal rather than Modifying, unlike the participant action.
		initializer.Kind = ActionKind.Normal;
		initializer.UseAreas.Add(ActionUseArea.ContextMenu);
		initializer.Diagrams.Add("Class Diagram");
		initializer.Diagrams.Add("Package Diagram");
		initializer.Subjects.Add("Class Diagram");
		initializer.Subjects.Add("Package Diagram");
		initializer.Subjects.Add("Class");
		initializer.Subjects.Add("Interface");
		return initializer;
	}

	/// <summary>
	/// The dialog receives the context's diagram and null as its second argument; Apply returns
	/// true whatever happens in the dialog.
	/// </summary>
	public override bool Apply(IActionContext context) {
		TransformPimToPsmDialog dialog = new TransformPimToPsmDialog(context.Diagram, null);
		dialog.ShowDialog();
		return true;
	}
}
