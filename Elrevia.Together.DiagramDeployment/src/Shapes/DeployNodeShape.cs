/*
 * Draws a deployment node as a cubic figure. A stereotype line and a name label sit at the top,
 * followed by an explanation box that stays hidden until it has text, and then a container whose
 * children are placed by XY layout. The viewmap pushes model values in through setPropertyValue,
 * which routes "$name", "@stereotype" and "$explanation" to these child shapes. In-place editors
 * send user edits of the name and explanation back to the model.
 */
using System.Drawing;
using System.Resources;
using Elrevia.Together.OpenAPI3;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Resources;
using Elrevia.Together.DiagramBasics.InplaceEditor;
using Elrevia.Together.DiagramBasics.Shapes.Styles;
using Elrevia.Together.DiagramBasics.Shapes;
using Elrevia.Together.DiagramBasics.Shapes.Common;
using Elrevia.Together.DiagramBasics.Shapes.Node;
using Elrevia.Together.DiagramBasics.Shapes.Link;
using Elrevia.Together.DiagramBasics.Shapes.Node.Figure;

namespace Elrevia.Together.DiagramDeployment.Shapes
{
	public class DeployNodeShape : NamedStereoTopShape
	{
		/// <summary>
		/// Holds the explanation text; it lives inside _explanationShape rather than directly in
		/// the node.
		/// </summary>
		private MultiTextShape _multitextShape;
		private ExpandableShape _explanationShape;
		public DeployNodeShape() : base()
		{
			// A new node starts with a 160 by 100 content area.
			InitialContentSize = new Size(160, 100);
			GeomFigure = new CubicFigure();

			//Text area
			_multitextShape = new MultiTextShape();
			_multitextShape.Style = StyleFactory.Instance.createMultiTextStyle();

			//explanation shape
			_explanationShape = new ExpandableShape(true,true);
			// The explanation box stays hidden until setPropertyValue receives a non-empty
			// "$explanation".
			_explanationShape.AutoExpand= false;
			_explanationShape.Visible = false;
			_explanationShape.LabelShape.Style = StyleFactory.Instance.createExplanationStyle();
                        _explanationShape.LabelShape.Text = Elrevia.Together.OpenAPI3.Resources.ResourcesAccess.ResManager.CallerResourceProvider().GetString("DeployNodeShape.Explanation");
			_explanationShape.addToContent(_multitextShape);

			// Build the main structure
			this.add(StereotypeShape);
			this.add(NameLabelShape);
			this.add(_explanationShape);

			//** content shape and layout manager **//
			ContentShape = new ContainerNodeShape();
			ContentShape.LayoutManager = new XYLayout();
			this.add(ContentShape);

			// Registering the content shape lets elements nested in the node be placed inside it.
			this.registerElementContainer(this.ContentShape);

			//** Attach inplaces to shape **//
			this.addShapeInplace(new DiagramDeployment.Viewmap.NodeInplace(NameLabelShape));
			// Binds in-place editing of the explanation box to the "$explanation" property as a
			// text area.
			IShapeInplace explanationInplace = new PropertyShapeInplace(_explanationShape,"TextArea","$explanation");
			this.addShapeInplace(explanationInplace);
		}

		public override bool setPropertyValue(string propertyName, string propertyValue) 
		{
			switch (propertyName)
			{
				case "$name":
					NameLabelShape.Text = propertyValue;
					return true;

				case "@stereotype":
					// A null or empty stereotype clears the text instead of looking up a name.
					if ( (propertyValue != null) && (propertyValue.Length != 0) )
					{
						StereotypeShape.Text = this.GetObjectStereotypeName(propertyValue);
					}
					else
					{
						StereotypeShape.Text = "";
					}
					return true;
				case "$explanation":
					// An empty explanation only hides the box; the previous text stays in
					// _multitextShape.
					if ( (propertyValue != null) && (propertyValue.Length != 0) )
					{
						_explanationShape.Visible = true;
						_multitextShape.Text = propertyValue;
					}
					else
					{
						_explanationShape.Visible = false;
					}
					return true;
			}

			// Any other property name goes to the base shape.
			return base.setPropertyValue(propertyName, propertyValue);
		}
	}
}
