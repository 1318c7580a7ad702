/*
 * Draws an actor as a stick figure, with its stereotype and name below it. Below those sits a
 * collapsible explanation box that is hidden until the element has explanation text. The four
 * parts are stacked in one grid-bag column. The explanation box can be edited in place through the
 * $explanation property, and setPropertyValue shows or hides it from that property's value.
 */
using System.Drawing;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.DiagramBasics.Shapes;
using Elrevia.Together.DiagramBasics.Shapes.Common;
using Elrevia.Together.DiagramBasics.Shapes.Node;
using Elrevia.Together.DiagramBasics.Shapes.Node.Figure.Uml;
using Elrevia.Together.DiagramBasics.Shapes.Styles;
using Elrevia.Together.DiagramBasics.InplaceEditor;
using static Elrevia.Together.OpenAPI3.Resources.ResourcesAccess;

namespace Elrevia.Together.DiagramUseCase.Shapes{

	public class ActorShape : NamedStereoTopShape{

		/// <summary>
		/// Holds the explanation text; it starts hidden and is shown only by setPropertyValue.
		/// </summary>
		private ExpandableShape explanation;
		private MultiTextShape explanationTextShape;

		/// <summary>
		/// The editor key given to the base class matches the actor stereotype editor installed by
		/// the property provider.
		/// </summary>
		public ActorShape() : base("$editor.actor.stereotype")
		{
			LayoutManager = new GridBagLayout();
			Transparent = true;

			NodeShape ns = new NodeShape();
			ns.Style.UseDefaultBackColor=true;
			ns.GeomFigure = new ActorFigure();
			// The figure asks for a 40 by 60 size so the stick figure is taller than wide.
			ns.setPreferredSize(new Size(40, 60));

			explanationTextShape = new MultiTextShape();
			explanationTextShape.Style = StyleFactory.Instance.createMultiTextStyle();

			explanation = new ExpandableShape(true,true);
			explanation.AutoExpand = false;
			explanation.Visible = false;
			explanation.UsePreferredAsMinimum = true;
			explanation.LabelShape.Style = StyleFactory.Instance.createExplanationStyle();
			explanation.LabelShape.Text = ResManager.CallerResourceProvider().GetString("ActorShape.Explanation");
			explanation.addToContent(explanationTextShape);

			// Grid rows 0 to 3 hold, in order, the figure, stereotype, name and explanation. Only
			// the figure row is given weights of 1.
			add(ns, new GridBagConstraints(0,0,1,1,1,1,18,
				1,new Insets(0,0,0,0),0,0));
			add(StereotypeShape, new GridBagConstraints(0,1,1,1,0,0,18,
				2,new Insets(0,0,0,0),0,0));
			add(NameLabelShape,  new GridBagConstraints(0,2,1,1,0,0,18,
				2, new Insets(0,0,0,0),0,0));

			add(explanation, new GridBagConstraints(0, 3, 1, 1, 0, 0, 18, 1, new Insets(0, 0, 0, 0), 0, 0));

			// Lets the explanation box be edited as a text area that writes back to $explanation.
			IShapeInplace shapeInplace =new PropertyShapeInplace(explanation,"TextArea","$explanation");	
			addShapeInplace(shapeInplace);

		}	

		/// <summary>
		/// Handles $explanation here and returns true. Every other property goes to the base shape.
		/// </summary>
		public override bool setPropertyValue(string propertyName, string propertyValue){
			switch(propertyName){
				case "$explanation":
					// A null or empty value hides the box but leaves the previous text in
					// explanationTextShape.
					if (propertyValue != null && propertyValue.Length > 0) {
						explanation.Visible = true;
						explanationTextShape.Text = propertyValue;
					} else {
						explanation.Visible = false;
					}
					return true;
			}
			return base.setPropertyValue(propertyName, propertyValue);
		}

	}
}
