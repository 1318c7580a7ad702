/*
 * Defines the inspector combo box that offers the stereotypes a use case can take. A fixed table
 * pairs each stored value with a resource key, and the constructor hands it to the base class to
 * fill the list.
 */
using Elrevia.Together.ModelBasics.Util;
using Elrevia.Together.OpenAPI3.Inspector.Basics;
using Elrevia.Together.OpenAPI3.Editors;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Resources;
using static Elrevia.Together.OpenAPI3.Resources.ResourcesAccess;
using Elrevia.Together.OpenAPI3.Model.Actions.AssistantActions;


internal class UseCaseStereotypeEditor : ComboBoxEditor{
	/// <summary>
	/// This name must equal the editor string in the use case stereotype property factory and in
	/// UseCaseShape's base call, since both refer to this editor by that string.
	/// </summary>
	public UseCaseStereotypeEditor() : base("$editor.usecase.stereotype", false){
		// Stored values use underscores while resource keys keep their own spelling, hyphens
		// included. Row "abstract_factory" shows the text under "Stereotype.IDL".
		string[,] values={
			{"abstract_factory","Stereotype.IDL"},
			{"actor","Stereotype.actor"},
			{"description","Stereotype.description"},
			{"factory","Stereotype.factory"},
			{"implementation_class","Stereotype.implementationClass"},
			{"metaclass","Stereotype.metaclass"},
			{"mi_detail","Stereotype.mi-detail"},
			{"moment_interval","Stereotype.moment-interval"},
			{"party","Stereotype.party"},
			{"place","Stereotype.place"},
			{"plug_in_point","Stereotype.plug-in-point"},
			{"role","Stereotype.role"},
			{"thing","Stereotype.thing"},
			{"thread","Stereotype.thread"},
			{"type","Stereotype.type"},
			{"utility","Stereotype.utility"},
			{"visitor","Stereotype.visitor"}
		};
		// Display texts are looked up in the core resources, not in this plug-in's own, unlike the
		// property display names.
		SetValues(values,ResManager.CoreResourceProvider());
	}
}
