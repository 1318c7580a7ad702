/*
 * An action whose Apply constructs an SDATest over the context's diagram, keeps no reference to
 * it, and always returns true.
 */
using System.Windows.Forms;

using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model;
using Elrevia.Together.DiagramBasics;
using Elrevia.Together.DiagramBasics.Actions;

using Elrevia.Together.DiagramInteraction.SDA;

internal class SdaTestAction : BaseDiagramAction {
	public SdaTestAction(AbstractAction.ActionInitializer initializer)
		:base(initializer) {
	}
	public override bool Apply(IActionContext context) {
		SDATest mySDATest = new SDATest(context.Diagram);
		return true;
	}
}
