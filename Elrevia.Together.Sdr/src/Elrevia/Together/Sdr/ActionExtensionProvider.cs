using System.Collections;
using Elrevia.Together.InternalAPI.License;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;

namespace Elrevia.Together.Sdr {
    /// <summary>
    /// The round trip's commands: a new sequence diagram from the selected operation, and the
    /// calls made by the operations of the selected messages added to their diagram.
    /// </summary>
    internal class ActionExtensionProvider : Elrevia.Together.OpenAPI3.ModuleManager.Basics.ActionExtensionProvider {
        internal const string GENERATE_ACTION = "Sdr.GenerateSequenceDiagram";
        internal const string EXTEND_ACTION = "Sdr.AddCallsToSequenceDiagram";

        public ActionExtensionProvider() {
            AddAction(new GenerateSequenceDiagramAction());
            AddAction(new AddCallsAction());
            AddActionInfo(new ActionInfo(GENERATE_ACTION, "Operation"));
            AddActionInfo(new ActionInfo(GENERATE_ACTION, "Constructor"));
            AddActionInfo(new ActionInfo(EXTEND_ACTION, "Message Link", "Interaction Diagram"));
        }

        private static AbstractAction.ActionInitializer Initializer(string id, string text) {
            ActionUIDescriptor descriptor = new ActionUIDescriptor("Sdr", 0);
            descriptor.SetUIResourceText(ActionUIResource.DEFAULT, text);
            return new AbstractAction.ActionInitializer(id, descriptor);
        }

        /// <summary>
        /// The licence allows the sequence-diagram round trip and interaction diagrams, as every
        /// other diagram is created only where the licence allows its kind.
        /// </summary>
        internal static bool Licensed() {
            return LicenseManagerAccess.LicenseManager.IsFeatureAllowed("license.SequenceDRoundtrip")
                && LicenseManagerAccess.LicenseManager.IsDiagramAllowed("Interaction Diagram");
        }

        /// <summary>The selected elements, those selected on a diagram as the entities their references show.</summary>
        internal static IList Subjects(IActionContext context) {
            ArrayList subjects = new ArrayList();
            IElementEnumerator elements = context.GetSubjects();
            while (elements.MoveNext()) {
                subjects.Add(elements.CurrentElement is Reference ? ((Reference)elements.CurrentElement).getEntity() : elements.CurrentElement);
            }
            return subjects;
        }

        private class GenerateSequenceDiagramAction : AbstractAction {
            public GenerateSequenceDiagramAction() : base(Initializer(GENERATE_ACTION, "Generate Sequence Diagram")) {
            }

            public override bool CanApply(IActionContext context) {
                return Licensed() && context.Subject is Entity;
            }

            public override bool Apply(IActionContext context) {
                return new SequenceDiagramBuilder().CreateDiagramFromSelection(Subjects(context)) != null;
            }
        }

        private class AddCallsAction : AbstractAction {
            public AddCallsAction() : base(Initializer(EXTEND_ACTION, "Add Calls to Sequence Diagram")) {
            }

            public override bool CanApply(IActionContext context) {
                return Licensed() && context.Diagram != null && context.SubjectCount > 0;
            }

            public override bool Apply(IActionContext context) {
                new SequenceDiagramBuilder().BuildSequenceDiagram(Subjects(context), context.Diagram);
                return true;
            }
        }
    }
}
