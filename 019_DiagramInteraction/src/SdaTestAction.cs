using System.Windows.Forms;

using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.Diagram.Actions;
using Elrevia.Together.OpenAPI3.Actions.UI;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.UI;
using Elrevia.Together.OpenAPI3.Diagram.UI.Overrider;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Remotable;
using Elrevia.Together.OpenAPI3.Model;
using Elrevia.Together.OpenAPI3.Model.UI;
using Elrevia.Together.DiagramBasics;
using Elrevia.Together.DiagramBasics.Actions;

using Elrevia.Together.DiagramClass;
using Elrevia.Together.DiagramClass.Actions;
using Elrevia.Together.DiagramInteraction.Dialog;
using Elrevia.Together.DiagramInteraction.SDA;
using Elrevia.Together.OpenAPI3.Diagram.Util;
using Elrevia.Together.OpenAPI3.Model.UI.visitors;
using Elrevia.Together.OpenAPI3.Diagram.UI.Alignment;

/// <summary>
/// Runs SDATest on the current diagram; the test is expected to do its work in its constructor, and
/// the action always reports success.
/// </summary>
internal class SdaTestAction : BaseDiagramAction {
	public SdaTestAction(AbstractAction.ActionInitializer initializer)
		:base(initializer) {
	}
	public override bool Apply(IActionContext context) {
		// The instance is not used afterwards.
		SDATest mySDATest = new SDATest(context.Diagram);
		return true;
	}
}
