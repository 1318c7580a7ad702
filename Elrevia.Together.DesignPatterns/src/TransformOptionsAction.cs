/*
 * Adds a context-menu action for class and package diagrams, classes and interfaces that opens a
 * transform options dialog listing the pattern registry items marked enabled. The constructor
 * builds the action's description and hands it to the base class once, and each apply collects a
 * fresh list of items before showing the dialog.
 */
using System.Collections;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;

internal class TransformOptionsAction : PatternActionBase
{
	public TransformOptionsAction() {
		AbstractAction.ActionInitializer initializer = CreateInitializer();
		base.Initialize(initializer);
	}

	private AbstractAction.ActionInitializer CreateInitializer() {
		AbstractAction.ActionInitializer initializer = new AbstractAction.ActionInitializer();
		ActionUIDescriptor descriptor = new ActionUIDescriptor("$patterns", 45);
		descriptor.SetUIResourceText(ActionUIResource.Text, "Transform options...");
		descriptor.SetUIResourceText(ActionUIResource.Description, "Transform options dialog");
		initializer.UIDescriptor = descriptor;
		initializer.Id = "$pattern_stereotype_map";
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

	public override bool Apply(IActionContext context) {
		// The action context is ignored, so the dialog shows the same items whatever was selected,
		// and the action reports success whatever the dialog returns.
		TransformOptionsDialog dialog = new TransformOptionsDialog(null, CollectEnabledItems());
		dialog.ShowDialog();
		return true;
	}

	/// <summary>
	/// Copies the registry items filtered on "enabled" into a list for the dialog.
	/// </summary>
	private ArrayList CollectEnabledItems() {
		ArrayList items = new ArrayList();
		CriteriaSet criteria = new CriteriaSet();
		criteria.Add("enabled", true);
		IRegistryItemCollection enabledItems = PatternRegistry.GetRegistry().getFilteredItems(criteria);
		// Items are copied by index in registry order, so the dialog gets its own list; an empty
		// filter result gives an empty list.
		for (int i = 0; i < enabledItems.Count; i++) {
			IRegistryItem item = enabledItems[i];
			items.Add(item);
		}
		return items;
	}
}
