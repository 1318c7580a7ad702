/*
 * Draws a VB.NET interface on a class diagram, either as a box or as a 30×30 circle. The box has a
 * right-aligned extends line, an interface mark, an italic name and nine member compartments. The
 * constructor builds every child shape, adds them as children and registers each compartment under
 * a metaclass key. addElementShape lets the base class place a member shape and then italicizes
 * most kinds. setPropertyValue fills the extends text or switches between box and circle views,
 * and then hands every property on to the base class.
 */
namespace Elrevia.Together.LanguageSupport.VBNET.Diagram
{
    using System;
    using System.Drawing;
    using Elrevia.Together.DiagramBasics.Shapes.Common;
    using Elrevia.Together.DiagramBasics.Shapes.Node;
    using Elrevia.Together.DiagramBasics.Shapes.Node.Figure;
    using Elrevia.Together.DiagramBasics.Shapes.Styles;
    using Elrevia.Together.OpenAPI3.Diagram.Shape;
    using static Elrevia.Together.OpenAPI3.Resources.ResourcesAccess;
    public class InterfaceShape : NamedStereoTopShape
    {
        /// <summary>
        /// Circle figure for the circle view; setPropertyValue makes it visible exactly when every
        /// box part below is hidden.
        /// </summary>
        private Elrevia.Together.DiagramBasics.Shapes.Node.NodeShape circleShape;

        private TextShape interfaceMarkShape;

        /// <summary>
        /// Right-aligned over the whole shape width; its text comes only from the ExtendsText
        /// property.
        /// </summary>
        private MultiTextShape extendsTextShape;

        private ExpandableShape operationsCompartment;

        private ExpandableShape propertiesCompartment;

        private ExpandableShape indexersCompartment;

        private ExpandableShape eventsCompartment;

        private ExpandableShape classesCompartment;

        private ExpandableShape interfacesCompartment;

        private ExpandableShape delegatesCompartment;

        private ExpandableShape structuresCompartment;

        private ExpandableShape enumerationsCompartment;

        public InterfaceShape() : 
                base()
        {
            extendsTextShape = new MultiTextShape();
            extendsTextShape.Alignment = TextShape.RIGHT_ALIGNMENT;
            extendsTextShape.UseWholeWidth = true;
            interfaceMarkShape = new TextShape();
            interfaceMarkShape.Alignment = TextShape.CENTER_ALIGNMENT;
            // Drawn two points smaller than the inherited font size.
            interfaceMarkShape.Style.FontSizeDiffPT = -2.0f;
            interfaceMarkShape.Text = ResManager.CallerResourceProvider().GetString("ClassShape.InterfaceMark");
            // The interface name is italic, matching the italic member shapes set in
            // addElementShape.
            NameLabelShape.Style.updateStyle(FontStyle.Italic, true);
            this.circleShape = new NodeShape();
            this.circleShape.GeomFigure = (IGeomFigure)new CircleFigure(false);
            this.circleShape.Style.UseDefaultBackColor = true;
            // Preferred and minimum sizes are both 30×30, so the circle keeps that size as its
            // floor.
            this.circleShape.setPreferredSize(new Size(30, 30));
            this.circleShape.setMinimumSize(new Size(30, 30));
            // Each compartment's constructor string is the same metaclass key passed to
            // registerElementContainer below, so change both together.
            operationsCompartment = new CompartmentShape("Operation");
            operationsCompartment.LabelShape.Style = StyleFactory.Instance.createCompartmentStyle();
            operationsCompartment.LabelShape.Text = ResManager.CallerResourceProvider().GetString("ClassShape.Methods");
            this.propertiesCompartment = new CompartmentShape("Property");
            this.propertiesCompartment.LabelShape.Style = StyleFactory.Instance.createCompartmentStyle();
            this.propertiesCompartment.LabelShape.Text = ResManager.CallerResourceProvider().GetString("ClassShape.Properties");
            this.indexersCompartment = new CompartmentShape("Indexer");
            this.indexersCompartment.LabelShape.Style = StyleFactory.Instance.createCompartmentStyle();
            this.indexersCompartment.LabelShape.Text = ResManager.CallerResourceProvider().GetString("ClassShape.Indexers");
            // Indexers and the six compartments after it start hidden with AutoVisible set, while
            // operations and properties keep their default visibility.
            this.indexersCompartment.Visible = false;
            this.indexersCompartment.AutoVisible = true;
            this.eventsCompartment = new CompartmentShape("Event");
            this.eventsCompartment.LabelShape.Style = StyleFactory.Instance.createCompartmentStyle();
            this.eventsCompartment.LabelShape.Text = ResManager.CallerResourceProvider().GetString("ClassShape.Events");
            this.eventsCompartment.Visible = false;
            this.eventsCompartment.AutoVisible = true;
            this.interfacesCompartment = new CompartmentShape("Interface");
            this.interfacesCompartment.LabelShape.Style = StyleFactory.Instance.createCompartmentStyle();
            this.interfacesCompartment.LabelShape.Text = ResManager.CallerResourceProvider().GetString("ClassShape.Interfaces");
            this.interfacesCompartment.Visible = false;
            this.interfacesCompartment.AutoVisible = true;
            this.classesCompartment = new CompartmentShape("Class");
            this.classesCompartment.LabelShape.Style = StyleFactory.Instance.createCompartmentStyle();
            this.classesCompartment.LabelShape.Text = ResManager.CallerResourceProvider().GetString("ClassShape.Classes");
            this.classesCompartment.Visible = false;
            this.classesCompartment.AutoVisible = true;
            this.delegatesCompartment = new CompartmentShape("Delegate");
            this.delegatesCompartment.LabelShape.Style = StyleFactory.Instance.createCompartmentStyle();
            this.delegatesCompartment.LabelShape.Text = ResManager.CallerResourceProvider().GetString("ClassShape.Delegates");
            this.delegatesCompartment.Visible = false;
            this.delegatesCompartment.AutoVisible = true;
            this.structuresCompartment = new CompartmentShape("Struct");
            this.structuresCompartment.LabelShape.Style = StyleFactory.Instance.createCompartmentStyle();
            this.structuresCompartment.LabelShape.Text = ResManager.CallerResourceProvider().GetString("ClassShape.Structures");
            this.structuresCompartment.Visible = false;
            this.structuresCompartment.AutoVisible = true;
            this.enumerationsCompartment = new CompartmentShape("Enum");
            this.enumerationsCompartment.LabelShape.Style = StyleFactory.Instance.createCompartmentStyle();
            this.enumerationsCompartment.LabelShape.Text = ResManager.CallerResourceProvider().GetString("ClassShape.Enumerations");
            this.enumerationsCompartment.Visible = false;
            this.enumerationsCompartment.AutoVisible = true;
            // Children are added in an order that differs from construction: nested classes and
            // interfaces come before operations, and indexers come after events.
            this.add(extendsTextShape);
            this.add(interfaceMarkShape);
            this.add(this.circleShape);
            this.add(StereotypeShape);
            this.add(NameLabelShape);
            this.add(this.classesCompartment);
            this.add(this.interfacesCompartment);
            this.add(operationsCompartment);
            this.add(this.propertiesCompartment);
            this.add(this.eventsCompartment);
            this.add(this.indexersCompartment);
            this.add(this.delegatesCompartment);
            this.add(this.structuresCompartment);
            this.add(this.enumerationsCompartment);
            // Registers each compartment under its metaclass key, using the same nine keys the
            // compartments were created with.
            this.registerElementContainer(operationsCompartment, "Operation");
            this.registerElementContainer(this.propertiesCompartment, "Property");
            this.registerElementContainer(this.eventsCompartment, "Event");
            this.registerElementContainer(this.indexersCompartment, "Indexer");
            this.registerElementContainer(this.classesCompartment, "Class");
            this.registerElementContainer(this.interfacesCompartment, "Interface");
            this.registerElementContainer(this.delegatesCompartment, "Delegate");
            this.registerElementContainer(this.structuresCompartment, "Struct");
            this.registerElementContainer(this.enumerationsCompartment, "Enum");
        }
        /// <summary>
        /// Lets the base class add the shape first, then restyles it according to its metaclass.
        /// </summary>
        public override void addElementShape(IElementShape shape, string metaclass)
        {
            base.addElementShape(shape, metaclass);
            // Every metaclass except Class, Interface, Delegate and Enum turns italic, so
            // Operation, Property, Event, Indexer and Struct shapes do. The comparison is ordinal
            // and case-sensitive, so "class" would also be italicized.
            if (!metaclass.Equals("Class") && !metaclass.Equals("Interface") && 
                    !metaclass.Equals("Delegate") && !metaclass.Equals("Enum"))
            {
                shape.Style.updateStyle(FontStyle.Italic, true);
            }
        }
        /// <summary>
        /// Handles two shape-specific properties, then always forwards the same name and value to
        /// the base class and returns its result, so the base also sees ExtendsText and
        /// $circleView.
        /// </summary>
        public override bool setPropertyValue(string propertyName, string propertyValue)
        {
            switch (propertyName)
            {
                case "ExtendsText":
                    extendsTextShape.Text = propertyValue;
                    break;
                case "$circleView":
                    // Ordinal match against bool.TrueString, so only "True" turns circle view on,
                    // while "true" or "1" turn it off.
                    bool circleView = bool.TrueString.Equals(propertyValue);
                    // In circle view the box becomes transparent; the stereotype and name labels
                    // are left untouched in both modes.
                    this.Transparent = circleView;
                    this.circleShape.Visible = circleView;
                    interfaceMarkShape.Visible = !circleView;
                    extendsTextShape.Visible = !circleView;
                    // Leaving circle view sets every compartment visible, including the seven the
                    // constructor hid.
                    operationsCompartment.Visible = !circleView;
                    this.propertiesCompartment.Visible = !circleView;
                    this.indexersCompartment.Visible = !circleView;
                    this.eventsCompartment.Visible = !circleView;
                    this.classesCompartment.Visible = !circleView;
                    this.interfacesCompartment.Visible = !circleView;
                    this.delegatesCompartment.Visible = !circleView;
                    this.structuresCompartment.Visible = !circleView;
                    this.enumerationsCompartment.Visible = !circleView;
                    break;
            }
            return base.setPropertyValue(propertyName, propertyValue);
        }
    }
}
