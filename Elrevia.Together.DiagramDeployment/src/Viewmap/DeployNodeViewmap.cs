/*
 * Maps deployment node model elements to DeployNodeShape. createShape builds the shape, and
 * updateCustomProperties copies the node's display string, stereotype and explanation into it
 * through setPropertyValue. The name shown is NodeTranslator's combined "name:type" string, not
 * the raw "$name".
 */
using System.Resources;

using Elrevia.Together.OpenAPI3;
using Elrevia.Together.OpenAPI3.Model;
using Elrevia.Together.OpenAPI3.Model.Extension;
using Elrevia.Together.OpenAPI3.Model.Diagram;
using Elrevia.Together.OpenAPI3.Model.Reversible;

using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Diagram.Element;

using Elrevia.Together.OpenAPI3.Resources;


using Elrevia.Together.DiagramBasics;
using Elrevia.Together.DiagramBasics.InplaceEditor;
using Elrevia.Together.DiagramBasics.Viewmap;
using Elrevia.Together.DiagramBasics.Shapes;
using Elrevia.Together.DiagramBasics.Shapes.Node;
using Elrevia.Together.DiagramBasics.Shapes.Node.Figure;
using Elrevia.Together.DiagramBasics.Shapes.Link;

using Elrevia.Together.DiagramDeployment.Shapes;

namespace Elrevia.Together.DiagramDeployment.Viewmap
{
	/**
	 * DeployNode viewmap
	 */
	public class DeployNodeViewmap : BaseViewmap
	{
		/**
		 * DeployNode viewmap constructor
		 */
		public DeployNodeViewmap()
		{
		}

		protected override IElementShape createShape(IDiagramElement diagel)
		{
			return new DeployNodeShape();
		}

		protected override void updateCustomProperties(IElementShape shape, IDiagramElement diagel)
		{
			// A node named "Server" with type "Linux" is shown as "Server:Linux"; with no type it
			// is shown as "Server".
			shape.setPropertyValue("$name", NodeTranslator.getDisplayString(diagel.ElementReference));
			shape.setPropertyValue("@stereotype", diagel.getEntityProperty("@stereotype"));
			shape.setPropertyValue("$explanation", diagel.getEntityProperty("$explanation"));
		}
	}
}
