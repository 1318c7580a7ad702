/*
 * Registers VB.NET diagram viewmaps and defines the shape drawn for a module element.
 * ModuleExtensionProvider adds a ModuleViewmap for the "Module" metaclass, and a
 * VBInterfaceViewmap for "Interface" with "vbnet" in its argument array. ModuleViewmap loads
 * localized error texts and builds a ModuleTopShape as each module's top shape. That shape stacks
 * a module mark, the stereotype and the name, then a series of captioned compartments, and finally
 * maps each child metaclass to the compartment that shows it.
 */
using System;
using Elrevia.Together.DiagramBasics.Shapes.Node;
using Elrevia.Together.DiagramBasics.Viewmap;
using Elrevia.Together.LanguageSupport.VBNET.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.ModuleManager.Basics;
using static Elrevia.Together.OpenAPI3.Resources.ResourcesAccess;

internal class ModuleExtensionProvider : DiagramExtensionProvider
{
	public ModuleExtensionProvider()
	{
		// The module entry fills only two slots: metaclass and viewmap. The interface entry uses
		// four slots, with slot 1 left null, "vbnet" in slot 2 and the viewmap in slot 3.
		var args1 = new object[2];
		args1[0] = "Module";
		args1[1] = new ModuleViewmap();
		addViewmap(args1);
		var args2 = new object[4];
		args2[0] = "Interface";
		args2[2] = "vbnet";
		args2[3] = new VBInterfaceViewmap();
		addViewmap(args2);
	}
}

internal class ModuleViewmap : InplaceViewmap
{
	public ModuleViewmap()
	{
		// The error title and message are read once here from the caller's resource provider.
		this.ErrorTitle = ResManager.CallerResourceProvider().GetString("ErrorMessage.Title");
		this.ErrorMessage = ResManager.CallerResourceProvider().GetString("ErrorMessage.Module");
	}

	/// <summary>
	/// Every diagram element gets a new ModuleTopShape; diagel is not inspected.
	/// </summary>
	protected override IElementShape createTopShape(Elrevia.Together.OpenAPI3.Diagram.Element.IDiagramElement diagel)
	{
		return new ModuleTopShape();
	}
}

internal class ModuleTopShape : NamedStereoTopShape
{
	/// <summary>
	/// One compartment per group of module members. The methods compartment also receives
	/// constructors and destructors.
	/// </summary>
	private ExpandableShape fieldsCompartment;
	private ExpandableShape methodsCompartment;
	private ExpandableShape propertiesCompartment;
	private ExpandableShape classesCompartment;
	private ExpandableShape interfacesCompartment;
	private ExpandableShape eventsCompartment;
	private ExpandableShape delegatesCompartment;
	private ExpandableShape structsCompartment;
	private ExpandableShape enumsCompartment;

	public ModuleTopShape()
	{
		// A centered text two points smaller than the base style marks the shape as a module; the
		// add calls fix the order of parts within the shape.
		var moduleMark = new TextShape();
		moduleMark.Alignment = TextShape.CENTER_ALIGNMENT;
		moduleMark.Style.FontSizeDiffPT = -2f;
		moduleMark.Text = ResManager.CallerResourceProvider().GetString("ModuleShape.ModuleMark");
		add(moduleMark);
		add(StereotypeShape);
		add(NameLabelShape);
		// The fields, methods and properties compartments keep their default visibility. Every
		// compartment label gets the shared compartment style and a localized caption.
		this.fieldsCompartment = new CompartmentShape("Attribute");
		this.fieldsCompartment.LabelShape.Style = Elrevia.Together.DiagramBasics.Shapes.Styles.StyleFactory.Instance.createCompartmentStyle();
		this.fieldsCompartment.LabelShape.Text = ResManager.CallerResourceProvider().GetString("ModuleShape.Fields");
		add(this.fieldsCompartment);
		this.methodsCompartment = new CompartmentShape("Operation");
		this.methodsCompartment.LabelShape.Style = Elrevia.Together.DiagramBasics.Shapes.Styles.StyleFactory.Instance.createCompartmentStyle();
		this.methodsCompartment.LabelShape.Text = ResManager.CallerResourceProvider().GetString("ModuleShape.Methods");
		add(this.methodsCompartment);
		this.propertiesCompartment = new CompartmentShape("Property");
		this.propertiesCompartment.LabelShape.Style = Elrevia.Together.DiagramBasics.Shapes.Styles.StyleFactory.Instance.createCompartmentStyle();
		this.propertiesCompartment.LabelShape.Text = ResManager.CallerResourceProvider().GetString("ModuleShape.Properties");
		add(this.propertiesCompartment);
		this.classesCompartment = new CompartmentShape("Class");
		this.classesCompartment.LabelShape.Style = Elrevia.Together.DiagramBasics.Shapes.Styles.StyleFactory.Instance.createCompartmentStyle();
		this.classesCompartment.LabelShape.Text = ResManager.CallerResourceProvider().GetString("ModuleShape.Classes");
		// The class, interface, struct, enum, event and delegate compartments start hidden with
		// AutoVisible set, unlike the first three.
		this.classesCompartment.Visible = false;
		this.classesCompartment.AutoVisible = true;
		add(this.classesCompartment);
		this.interfacesCompartment = new CompartmentShape("Interface");
		this.interfacesCompartment.LabelShape.Style = Elrevia.Together.DiagramBasics.Shapes.Styles.StyleFactory.Instance.createCompartmentStyle();
		this.interfacesCompartment.LabelShape.Text = ResManager.CallerResourceProvider().GetString("ModuleShape.Interfaces");
		this.interfacesCompartment.Visible = false;
		this.interfacesCompartment.AutoVisible = true;
		add(this.interfacesCompartment);
		// Compartments are added in this sequence, structs before enums and events before
		// delegates, which differs from the order the fields are declared.
		this.structsCompartment = new CompartmentShape("Struct");
		this.structsCompartment.LabelShape.Style = Elrevia.Together.DiagramBasics.Shapes.Styles.StyleFactory.Instance.createCompartmentStyle();
		this.structsCompartment.LabelShape.Text = ResManager.CallerResourceProvider().GetString("ModuleShape.Structures");
		this.structsCompartment.Visible = false;
		this.structsCompartment.AutoVisible = true;
		add(this.structsCompartment);
		this.enumsCompartment = new CompartmentShape("Enum");
		this.enumsCompartment.LabelShape.Style = Elrevia.Together.DiagramBasics.Shapes.Styles.StyleFactory.Instance.createCompartmentStyle();
		this.enumsCompartment.LabelShape.Text = ResManager.CallerResourceProvider().GetString("ModuleShape.Enumerations");
		this.enumsCompartment.Visible = false;
		this.enumsCompartment.AutoVisible = true;
		add(this.enumsCompartment);
		this.eventsCompartment = new CompartmentShape("Event");
		this.eventsCompartment.LabelShape.Style = Elrevia.Together.DiagramBasics.Shapes.Styles.StyleFactory.Instance.createCompartmentStyle();
		this.eventsCompartment.LabelShape.Text = ResManager.CallerResourceProvider().GetString("ModuleShape.Events");
		this.eventsCompartment.Visible = false;
		this.eventsCompartment.AutoVisible = true;
		add(this.eventsCompartment);
		this.delegatesCompartment = new CompartmentShape("Delegate");
		this.delegatesCompartment.LabelShape.Style = Elrevia.Together.DiagramBasics.Shapes.Styles.StyleFactory.Instance.createCompartmentStyle();
		this.delegatesCompartment.LabelShape.Text = ResManager.CallerResourceProvider().GetString("ModuleShape.Delegates");
		this.delegatesCompartment.Visible = false;
		this.delegatesCompartment.AutoVisible = true;
		add(this.delegatesCompartment);
		// Maps child metaclasses to compartments. Operation, Constructor and Destructor all go to
		// the methods compartment, so nine compartments serve eleven metaclasses.
		registerElementContainer(this.fieldsCompartment, "Attribute");
		registerElementContainer(this.methodsCompartment, "Operation");
		registerElementContainer(this.methodsCompartment, "Constructor");
		registerElementContainer(this.methodsCompartment, "Destructor");
		registerElementContainer(this.propertiesCompartment, "Property");
		registerElementContainer(this.classesCompartment, "Class");
		registerElementContainer(this.interfacesCompartment, "Interface");
		registerElementContainer(this.structsCompartment, "Struct");
		registerElementContainer(this.enumsCompartment, "Enum");
		registerElementContainer(this.eventsCompartment, "Event");
		registerElementContainer(this.delegatesCompartment, "Delegate");
	}
}
