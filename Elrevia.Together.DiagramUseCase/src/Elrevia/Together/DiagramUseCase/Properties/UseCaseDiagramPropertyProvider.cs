/*
 * Sets up the inspector properties of the Use Case diagram in a fixed order. First it creates
 * property factories, each joining a property key to a model property, an optional editor key, a
 * category and localized display name and description. It then adds the two stereotype combo
 * editors. Finally, it gives each metaclass the ordered list of property keys it shows. Keys such
 * as $property.common.name and $property.note.text are listed per metaclass but have no factory in
 * InstallProperties.
 */
using Elrevia.Together.OpenAPI3.Inspector;
using Elrevia.Together.OpenAPI3.Inspector.Basics;
using Elrevia.Together.OpenAPI3.ModuleManager.Basics;
using Elrevia.Together.OpenAPI3.Resources;
using static Elrevia.Together.OpenAPI3.Resources.ResourcesAccess;

namespace Elrevia.Together.DiagramUseCase.Properties{

	public class UseCaseDiagramPropertyProvider : PropertyExtensionProvider{

		public UseCaseDiagramPropertyProvider() {
			InstallProperties();
			InstallEditors();
			InstallUCProperties();
			InstallActorProperties();
			InstallSystemBoundaryProperties();
			InstallNoteProperties();
			InstallExtendsLinkProperties();
			InstallIncludesLinkProperties();
			InstallExtensionPointProperties();
			InstallDiagramProperties();
		}


		/// <summary>
		/// Arguments run: property key, model property name, editor key, category key, display
		/// name, description. Calls with five arguments omit the editor key.
		/// </summary>
		private void InstallProperties(){

			IResProvider res=ResManager.CallerResourceProvider();
			// Text-area properties hold multi-line flow and condition text. Names starting with $
			// and with @ are both used, and they must match what the shapes and viewmaps read.
			AddPropertyFactory(new PropertyFactory("$property.usecase.alternateflow","$alternate_flow","$editor.textarea","$property.category.general",res.GetString("Property.Usecase.AlternateFlow.DisplayName"),res.GetString("Property.Usecase.AlternateFlow.Description")));
			AddPropertyFactory(new PropertyFactory("$property.usecase.normalflow","$normal_flow","$editor.textarea","$property.category.general",res.GetString("Property.Usecase.NormalFlow.DisplayName"),res.GetString("Property.Usecase.NormalFlow.Description")));
			AddPropertyFactory(new PropertyFactory("$property.usecase.precondition","@preconditions","$editor.textarea","$property.category.general",res.GetString("Property.Usecase.Precondition.DisplayName"),res.GetString("Property.Usecase.Precondition.Description")));
			AddPropertyFactory(new PropertyFactory("$property.usecase.postcondition","@postconditions","$editor.textarea","$property.category.general",res.GetString("Property.Usecase.Postcondition.DisplayName"),res.GetString("Property.Usecase.Postcondition.Description")));
			// Rank has no editor key, unlike the text-area properties above.
			AddPropertyFactory(new PropertyFactory("$property.usecase.rank","$rank","$property.category.general",res.GetString("Property.Usecase.Rank.DisplayName"),res.GetString("Property.Usecase.Rank.Description")));

			AddPropertyFactory(new PropertyFactory("$property.usecase.abstract","$abstract","$editor.boolean","$property.category.general",res.GetString("Property.Usecase.Abstract.DisplayName"),res.GetString("Property.Usecase.Abstract.Description")));
			// Use case and actor stereotypes both write @stereotype but use different combo
			// editors. The editor keys must match the keys the installed editors and the shapes
			// pass to their base class.
			AddPropertyFactory(new PropertyFactory("$property.usecase.stereotype","@stereotype","$editor.usecase.stereotype","$property.category.general",res.GetString("Property.Usecase.Stereotype.DisplayName"),res.GetString("Property.Usecase.Stereotype.Description")));
			AddPropertyFactory(new PropertyFactory("$property.actor.stereotype","@stereotype","$editor.actor.stereotype","$property.category.general",res.GetString("Property.Actor.Stereotype.DisplayName"),res.GetString("Property.Actor.Stereotype.Description")));

			// The system boundary stereotype also writes @stereotype, but without a combo editor.
			AddPropertyFactory(new PropertyFactory("$property.systemboundary.stereotype","@stereotype","$property.category.general",res.GetString("Property.SystemBoundary.Stereotype.DisplayName"),res.GetString("Property.SystemBoundary.Stereotype.Description")));
			AddPropertyFactory(new PropertyFactory("$property.extendlink.condition","$condition","$property.category.general",res.GetString("Property.ExtendLink.Condition.DisplayName"),res.GetString("Property.ExtendLink.Condition.Description")));

		}

		/// <summary>
		/// ActorStereotypeEditor registers under $editor.actor.stereotype, the key named by the
		/// actor stereotype factory and by ActorShape.
		/// </summary>
		private void InstallEditors(){
            AddPropertyEditor(new  UseCaseStereotypeEditor());
            AddPropertyEditor(new  ActorStereotypeEditor());
		}

		/// <summary>
		/// The array order is the order the keys are passed for Use Case; the metaclass string must
		/// equal the one in UseCaseData.
		/// </summary>
		private void InstallUCProperties(){
			string[] props;
			props=new string[]{
				"$property.usecase.precondition",
				"$property.usecase.postcondition",
				"$property.usecase.rank",
				"$property.usecase.normalflow",
				"$property.usecase.alternateflow",
				"$property.usecase.abstract",
				"$property.usecase.stereotype",
				"$property.common.name",
				"$property.common.backgroundcolor",
				"$property.common.foregroundcolor",
				"$property.common.explanation"};
			// The flow, condition and rank properties given factories above apply only to Use
			// Case.
			AddPropertyInfo(props,"Use Case");
		}

		private void InstallActorProperties(){
			string[] props;
			props=new string[]{
				"$property.actor.stereotype",
				"$property.common.explanation",
				"$property.common.name",
				"$property.common.backgroundcolor",
				"$property.common.foregroundcolor"
			};
			AddPropertyInfo(props,"Actor");

		}


		private void InstallSystemBoundaryProperties(){
			string[] props;
			props=new string[]{
				"$property.systemboundary.stereotype",
				"$property.common.name",
				"$property.common.backgroundcolor",
				"$property.common.foregroundcolor"
			};
			AddPropertyInfo(props,"System Boundary");
		}

		private void InstallNoteProperties(){
			string[] props;
			props=new string[]{
				"$property.note.text",
				"$property.note.textonly",
				"$property.common.name",
				"$property.common.backgroundcolor",
				"$property.common.foregroundcolor"
			};
			AddPropertyInfo(props,"Note");
		}

		/// <summary>
		/// Extends Link alone adds $property.extendlink.condition, the $condition value that
		/// ExtendsLinkViewmap draws as a label.
		/// </summary>
		private void InstallExtendsLinkProperties(){
			string[] props;
			props=new string[]{
				"$property.extendlink.condition",
				"$property.common.name",
				"$property.common.client",
				"$property.common.supplier",
				"$property.common.label"
				
			};
			AddPropertyInfo(props,"Extends Link");
		}

		/// <summary>
		/// Includes Link lists the same keys as Extends Link, except the condition.
		/// </summary>
		private void InstallIncludesLinkProperties(){
			string[] props;
			props=new string[]{
				"$property.common.name",
				"$property.common.client",
				"$property.common.supplier",
				"$property.common.label"
				
			};
			AddPropertyInfo(props,"Includes Link");
		}

		/// <summary>
		/// An Extension Point exposes only its name, the one value ExtensionPointViewmap passes to
		/// its shape.
		/// </summary>
		private void InstallExtensionPointProperties() {
			string[] props;
			props=new string[]{"$property.common.name"};
			AddPropertyInfo(props, "Extension Point");
		}

		/// <summary>
		/// The diagram itself gets only common keys: alias, name, type and stereotype.
		/// </summary>
		private void InstallDiagramProperties(){
			string[] props;
			props=new string[]{
				"$property.common.alias",
				"$property.common.name",
				"$property.common.diagram_type",
				"$property.common.diagram_stereotype"
			};
			AddPropertyInfo(props,"Use Case Diagram");
		}

	}
}
