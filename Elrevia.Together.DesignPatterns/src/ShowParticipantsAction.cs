/*
 * A context-menu action on patterns that unhides, on the current diagram, the references of the
 * participants linked to the pattern. CanApply and Apply walk the same path: child entities of
 * metaclass "Pattern Link", their destination entities, and the diagram references whose origin is
 * that entity. CanApply returns true at the first reference marked hidden, and Apply clears
 * $hidden on all of them.
 */
using System;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;

internal class ShowParticipantsAction : PatternActionBase
{
	public ShowParticipantsAction() {
		AbstractAction.ActionInitializer initializer = CreateInitializer();
		base.Initialize(initializer);
	}

	public override bool CanApply(IActionContext context) {
		ReferenceCollection diagram = context.Diagram;
		Entity pattern = base.GetRealSubject(context);
		if (pattern == null || diagram == null) return false;
		EntityEnumeration children = pattern.childEntities();
		while (children.hasMoreElements()) {
			Entity child = children.next();
			if ("Pattern Link" != child.getUniqueName().getMetaclass()) continue;
			Entity participant = ((Link)child).Destination as Entity;
			if (participant == null) continue;
			ReferenceEnumeration references = diagram.FindReferencesForOrigin(participant);
			while (references.hasMoreElements()) {
				Reference reference = references.next();
				// One hidden reference of any participant is enough to offer the action.
				if (Convert.ToBoolean(reference.getPropertyValue("$hidden"))) return true;
			}
		}
		return false;
	}

	public override bool Apply(IActionContext context) {
		ReferenceCollection diagram = context.Diagram;
		Entity pattern = base.GetRealSubject(context);
		// Returns true even when there is no pattern or diagram, as it does after a full pass.
		if (pattern == null || diagram == null) return true;
		EntityEnumeration children = pattern.childEntities();
		while (children.hasMoreElements()) {
			Entity child = children.next();
			if ("Pattern Link" != child.getUniqueName().getMetaclass()) continue;
			Entity participant = ((Link)child).Destination as Entity;
			if (participant == null) continue;
			ReferenceEnumeration references = diagram.FindReferencesForOrigin(participant);
			while (references.hasMoreElements()) {
				// Every reference found is set visible, including those that already are.
				references.next().setPropertyValue("$hidden", bool.FalseString);
			}
		}
		return true;
	}

	/// <summary>
	/// Registers the action as modifying, in the context menu, for "Pattern" subjects; the menu
	/// text and description come from the resource provider.
	/// </summary>
	private AbstractAction.ActionInitializer CreateInitializer() {
		AbstractAction.ActionInitializer initializer = new AbstractAction.ActionInitializer();
		ActionUIDescriptor descriptor = new ActionUIDescriptor("$patterns", 31);
		descriptor.SetUIResourceText(ActionUIResource.Text, GetResourceProvider().GetString("text_show_participants"));
		descriptor.SetUIResourceText(ActionUIResource.Description, GetResourceProvider().GetString("action_description_show_participants"));
		initializer.UIDescriptor = descriptor;
		initializer.Id = "$show_participants";
		initializer.Kind = ActionKind.Modifying;
		initializer.UseAreas.Add(ActionUseArea.ContextMenu);
		initializer.Subjects.Add("Pattern");
		return initializer;
	}
}
