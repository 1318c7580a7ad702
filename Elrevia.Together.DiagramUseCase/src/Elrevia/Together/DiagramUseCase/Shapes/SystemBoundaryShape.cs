/*
 * Draws a system boundary as a named, stereotyped frame of 150 by 200 at first. Its content area
 * uses free x/y layout. That area is registered as the container for child element shapes, so
 * nested use cases and notes are drawn inside it.
 */
using System.Drawing;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.DiagramBasics.Viewmap;
using Elrevia.Together.DiagramBasics.Shapes;
using Elrevia.Together.DiagramBasics.Shapes.Common;
using Elrevia.Together.DiagramBasics.Shapes.Node;
using Elrevia.Together.DiagramBasics.Shapes.Node.Figure;
using Elrevia.Together.DiagramBasics.Shapes.Node.Figure.Uml;
using Elrevia.Together.DiagramBasics.Shapes.Styles;
using static Elrevia.Together.OpenAPI3.Resources.ResourcesAccess;
using Elrevia.Together.DiagramBasics.InplaceEditor;

namespace Elrevia.Together.DiagramUseCase.Shapes{

	public class SystemBoundaryShape : NamedStereoTopShape{
		public SystemBoundaryShape(){
			InitialContentSize = new Size(150,200);
			add(StereotypeShape);
			add(NameLabelShape);
			ContentShape = new ContainerNodeShape();
			ContentShape.LayoutManager = new XYLayout();
			add(ContentShape);
			// Registering the content shape is what lets shapes of contained elements be added
			// into the frame rather than beside it.
			registerElementContainer(ContentShape);
		}
	}
}
