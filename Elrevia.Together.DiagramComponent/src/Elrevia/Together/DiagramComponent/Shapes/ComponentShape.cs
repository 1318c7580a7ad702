/*
 * Builds the diagram shapes for component and subsystem nodes. Each constructor creates a
 * stereotype label, a name label, a hidden explanation box and a content container with an XY
 * layout. That container is registered as the element container for nested elements.
 * ComponentShape also adds a hidden circle and an in-place name editor. setPropertyValue handles
 * selected property names itself: "$explanation" shows the box only for non-empty text, and a
 * component's "@stereotype" sets its label and toggles the circle view. All other names go to the
 * base shape. The viewmaps in ComponentViewmap supply these values.
 */
using System.Drawing;
using Elrevia.Together.DiagramBasics.InplaceEditor;
using Elrevia.Together.DiagramBasics.Shapes.Common;
using Elrevia.Together.DiagramBasics.Shapes.Node;
using Elrevia.Together.DiagramBasics.Shapes.Node.Figure.Uml;
using Elrevia.Together.DiagramBasics.Shapes.Styles;
using Elrevia.Together.DiagramComponent.Viewmap;
using Elrevia.Together.OpenAPI3.Diagram.Shape;

namespace Elrevia.Together.DiagramComponent.Shapes {
  public class ComponentShape : NamedStereoTopShape {
    /// <summary>
    /// Circle drawn in place of the component body when the stereotype is "interface"; it stays
    /// hidden otherwise.
    /// </summary>
    NodeShape interfaceShape;
    MultiTextShape explanationLabel;
    /// <summary>
    /// The explanation box starts hidden and appears only once "$explanation" has text.
    /// </summary>
    ExpandableShape explanationBox;
    public ComponentShape() : base("$editor.component.stereotype") {
      this.GeomFigure = new ComponentFigure();
      // The component body cannot shrink below 40 by 40.
      this.setMinimumSize(new Size(40, 40));

      //Create and configure the circle part
      interfaceShape = new NodeShape();        
      interfaceShape.GeomFigure = new Elrevia.Together.DiagramBasics.Shapes.Node.Figure.CircleFigure(false);
      // The circle prefers 60 by 60 but may shrink to 20 by 20.
      interfaceShape.setPreferredSize(new Size(60,60));
      interfaceShape.setMinimumSize(new Size(20,20));
      interfaceShape.Style.UseDefaultBackColor = true;
      interfaceShape.Visible = false;
            
      //Create the Explanation shape
      explanationLabel = new MultiTextShape();
      explanationLabel.Style = StyleFactory.Instance.createMultiTextStyle();
            
      explanationBox = new ExpandableShape(true, true);
      explanationBox.AutoExpand = false;
      explanationBox.Visible = false;
      explanationBox.LabelShape.Style = StyleFactory.Instance.createExplanationStyle();
      explanationBox.LabelShape.Text = Elrevia.Together.OpenAPI3.Resources.ResourcesAccess.ResManager.CallerResourceProvider().GetString("ComponentShape.Explanation");
      // The explanation text goes into the box's content, below the box's own label text, which is
      // taken from resources.
      explanationBox.addToContent(explanationLabel);
            
      //Add shape parts            
      this.add(interfaceShape);
      this.add(this.StereotypeShape);
      this.add(this.NameLabelShape);
      this.add(explanationBox);
            
      //Create and add the content shape            
      this.ContentShape = new ContainerNodeShape();
      this.ContentShape.LayoutManager = new XYLayout();
      this.add(this.ContentShape);

      //Register as container
      this.registerElementContainer(this.ContentShape);
      // The name label is edited through ComponentInplace, which parses the edited "name:type"
      // text back into the model.
      this.addShapeInplace(new ComponentInplace(this.NameLabelShape));
      // The explanation box is edited as a TextArea bound to "$explanation".
      IShapeInplace explanationInplace = new PropertyShapeInplace(explanationBox, "TextArea", "$explanation") ;
      this.addShapeInplace(explanationInplace);
    }

    public override bool setPropertyValue(string propertyName, string propertyValue) {
      switch (propertyName) {
        case "$explanation": {
            // Null or empty text hides the box. A whitespace-only value counts as text and shows
            // it, because only Length is tested, unlike the trimmed stereotype test below.
            if (propertyValue != null && propertyValue.Length > 0) {
              explanationBox.Visible = true;
              explanationLabel.Text = propertyValue;
            } else {
              explanationBox.Visible = false;
            }
            return true;
          }
        case "@stereotype": {
            if (propertyValue != null && propertyValue.Trim().Length > 0) {
              // A null, empty or whitespace-only stereotype clears the label; any other value is
              // shown as the text GetObjectStereotypeName returns for it.
              this.StereotypeShape.Text = this.GetObjectStereotypeName(propertyValue);
            } else {
              this.StereotypeShape.Text = "";
            }

            //The circle shape appears when the stereotype is interface
            string stereo = propertyValue;
            // The match is exact and case-sensitive, so "Interface" or " interface" does not
            // switch and null gives false. On a match the body turns transparent, the circle shows
            // and the stereotype label hides; any other value reverses all three.
            this.Transparent = "interface".Equals(stereo);
            interfaceShape.Visible = this.Transparent;
            this.StereotypeShape.Visible = !this.Transparent;

            return true;
          }
      }

      // Every other property, such as "$name", is handled by the base shape.
      return base.setPropertyValue(propertyName, propertyValue);
    }
  }

  public class SubsystemShape : NamedStereoTopShape {
    MultiTextShape explanationLabel;
    ExpandableShape explanationBox;

    public SubsystemShape() {
      // A new subsystem gets a content area of 150 by 200.
      this.InitialContentSize = new Size(150, 200);
      // The subsystem uses a tab figure and, unlike ComponentShape, has no interface circle and no
      // in-place name editor.
      this.GeomFigure = new Elrevia.Together.DiagramBasics.Shapes.Node.Figure.TabFigure();

      //create and configure the explanation shape
      explanationLabel = new MultiTextShape();
      explanationLabel.Style = StyleFactory.Instance.createMultiTextStyle();
            
      explanationBox = new ExpandableShape(true, true);
      explanationBox.AutoExpand = false;
      explanationBox.Visible = false;
      explanationBox.LabelShape.Style = StyleFactory.Instance.createExplanationStyle();
      explanationBox.LabelShape.Text = Elrevia.Together.OpenAPI3.Resources.ResourcesAccess.ResManager.CallerResourceProvider().GetString("ComponentShape.Explanation");
      explanationBox.addToContent(explanationLabel);

      this.add(this.StereotypeShape);
      this.add(this.NameLabelShape);
      this.add(explanationBox);

      this.ContentShape = new ContainerNodeShape();
      this.ContentShape.LayoutManager = new XYLayout();
      this.add(this.ContentShape);

      // Register as container
      this.registerElementContainer(this.ContentShape);
      IShapeInplace explanationInplace = new PropertyShapeInplace(explanationBox, "TextArea", "$explanation") ;
      this.addShapeInplace(explanationInplace);
    }

    public override bool setPropertyValue(string propertyName, string propertyValue) {
      switch (propertyName) {
        case "$explanation": {
            if (propertyValue != null && propertyValue.Length > 0) {
              explanationBox.Visible = true;
              explanationLabel.Text = propertyValue;
            } else {
              explanationBox.Visible = false;
            }
            return true;
          }
      }

      return base.setPropertyValue(propertyName, propertyValue);
    }
  }
}
