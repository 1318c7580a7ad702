/*
 * Registers the combo box editor that the actor stereotype property uses, with four fixed
 * stereotype values, each paired with a resource key for its display text.
 */
using Elrevia.Together.ModelBasics.Util;
using Elrevia.Together.OpenAPI3.Inspector.Basics;
using Elrevia.Together.OpenAPI3.Editors;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Resources;
using static Elrevia.Together.OpenAPI3.Resources.ResourcesAccess;
using Elrevia.Together.OpenAPI3.Model.Actions.AssistantActions;


internal class ActorStereotypeEditor : ComboBoxEditor{
	public ActorStereotypeEditor() : base("$editor.actor.stereotype", false){
		// Each row pairs the value stored in the model with a resource key; SetValues resolves the
		// keys through the core resource provider.
		string[,] values={
			{"work","Stereotype.worker"},
			{"case_worker","Stereotype.caseworker"},
			{"internal_worker","Stereotype.internalworker"},
			{"manager","Stereotype.manager"}
		};
		SetValues(values,ResManager.CoreResourceProvider());
	}
}
