/*
 * Draws a use case as an ellipse holding the stereotype, name, a hidden explanation box and a
 * compartment that lists extension points. Extension Point child shapes are routed into that
 * compartment. setPropertyValue reacts to $explanation by showing or hiding the box. It reacts to
 * $abstract by italicizing the name; other properties go to the base shape.
 */
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.DiagramBasics.Shapes;
using Elrevia.Together.DiagramBasics.Shapes.Common;
using Elrevia.Together.DiagramBasics.Shapes.Node;
using Elrevia.Together.DiagramBasics.Shapes.Node.Figure;
using Elrevia.Together.DiagramBasics.Shapes.Styles;
using Elrevia.Together.DiagramBasics.InplaceEditor;
using Elrevia.Together.DiagramBasics.Viewmap;
using static Elrevia.Together.OpenAPI3.Resources.ResourcesAccess;

namespace Elrevia.Together.DiagramUseCase.Shapes {
    public class UseCaseShape : NamedStereoTopShape{
        
        private MultiTextShape explanationTextShape;
        private ExpandableShape explanation;
        /// <summary>
        /// Holds the Extension Point child shapes; it is registered as their container below.
        /// </summary>
        private CompartmentShape extensionPointShape;

        /// <summary>
        /// The editor key matches the use case stereotype editor the property provider registers.
        /// </summary>
        public UseCaseShape() : base("$editor.usecase.stereotype"){
            GeomFigure=new EllipseFigure();
            add(StereotypeShape);
            add(NameLabelShape);

            explanationTextShape=new MultiTextShape();
            explanationTextShape.Style=StyleFactory.Instance.createMultiTextStyle();

            explanation=new ExpandableShape(true,true);
            explanation.AutoExpand=false;
            explanation.Visible=false;
            explanation.LabelShape.Style=StyleFactory.Instance.createExplanationStyle();
            explanation.LabelShape.Text= ResManager.CallerResourceProvider().GetString("UseCaseShape.Explanation");
            explanation.addToContent(explanationTextShape);
            add(explanation);

            // The compartment starts hidden with AutoVisible and AutoExpand set, so its appearance
            // depends on whether it has Extension Point children.
            extensionPointShape = new CompartmentShape("Extension Point", true);
			extensionPointShape.LabelShape.Text = ResManager.CallerResourceProvider().GetString("UseCaseShape.ExtensionPoints");
			extensionPointShape.LabelShape.Alignment = TextShape.CENTER_ALIGNMENT;
			extensionPointShape.LabelShape.Style.FontSizeDiffPT = -1;
			extensionPointShape.LabelShape.Style.FontStyle = System.Drawing.FontStyle.Bold;
			extensionPointShape.AutoExpand = true;
			extensionPointShape.AutoVisible = true;
			extensionPointShape.Visible = false;
			add(extensionPointShape);
			// Shapes of metaclass Extension Point are placed in this compartment instead of the
			// ellipse body.
			registerElementContainer(extensionPointShape,"Extension Point");

            IShapeInplace shapeInplace=new PropertyShapeInplace(explanation,"TextArea","$explanation");	
            addShapeInplace(shapeInplace);
        }

		/// <summary>
		/// Both overrides only call the base class, so element shapes are routed by the containers
		/// registered in the constructor.
		/// </summary>
		public override void addElementShape(IElementShape shape, string metaclass) {
	        base.addElementShape(shape, metaclass);
		}

		public override void removeElementShape(IElementShape shape, string metaclass) {
            base.removeElementShape(shape, metaclass);
		}

        /// <summary>
        /// Handles $explanation and $abstract here and returns true for both. Every other property
        /// goes to the base shape.
        /// </summary>
        public override bool setPropertyValue(string propertyName, string propertyValue){
            switch(propertyName){
                case "$explanation":
					// Empty or null explanation hides the box; the previous text stays in the text
					// shape.
					if (propertyValue != null && propertyValue.Length > 0) {
						explanation.Visible = true;
						explanationTextShape.Text = propertyValue;
					} else {
						explanation.Visible = false;
					}
					return true;
				case "$abstract":
					// The string value is turned into a flag that sets or clears italics on the
					// name label, so toggling abstract switches the style both ways.
					bool flag = ViewmapUtil.convertFromString(propertyValue);
					NameLabelShape.Style.updateStyle(System.Drawing.FontStyle.Italic, flag);
					return true;
            }
            return base.setPropertyValue(propertyName, propertyValue);
        }
    }
}
