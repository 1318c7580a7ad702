// Stands in for the class-diagram module (Elrevia.Together.DiagramClass), which is not in the
// repository: its plug-in start, the viewmaps of classes and the other types (drawn plainly, a box
// with the type's name, as are the packages and diagrams a package diagram shows; language modules
// specialise the interface viewmap), the Generalization Link
// viewmap that other diagram kinds draw with, the Implementation Link and Association Link viewmaps, the diagram actions of
// class and package diagrams (with the member commands of C# types), and the create performers
// language modules register for class diagrams.
namespace Elrevia.Together.DiagramClass
{
  using Elrevia.Together.DiagramBasics.Actions;
  using Elrevia.Together.DiagramClass.Viewmap;
  using Elrevia.Together.OpenAPI3.Actions.Utils;
  using Elrevia.Together.OpenAPI3.ModuleManager;
  using Elrevia.Together.OpenAPI3.ModuleManager.Basics;

  /// <summary>The class-diagram module: registers the viewmaps of types and those it lends to every diagram kind, and its diagram actions.</summary>
  public class DiagramModule : BaseModule, Elrevia.Together.OpenAPI3.Extensibility.ITogetherPlugin
  {
    public DiagramModule() : base("Module.Diagram.Class") { }

    public void OnLoad()
    {
      Startup();
      ModuleManagerAccess.Manager.Load(this);
    }

    public void OnUnload() { }

    public void Install()
    {
      ModuleManagerAccess.Manager.Load(this);
    }

    public override void Startup()
    {
      ModelExtensionProvider modelProvider = new ModelExtensionProvider();
      registerExtensionProvider("Module.ExtType.Model", modelProvider);
      modelProvider.addMetaData(new Elrevia.Together.DiagramClass.ModelPerformers.ClassMetaData());
      foreach (string link in new string[] { "Dependency Link", "Note Link" })
        modelProvider.addPerformer(Elrevia.Together.OpenAPI3.Model.Extension.Performers.PerformerCategory.CREATE, link, "Class", new Elrevia.Together.DiagramClass.ModelPerformers.DependencyLinkCreatePerformer());
      DiagramExtensionProvider diagramProvider = new DiagramExtensionProvider();
      registerExtensionProvider("Module.ExtType.Diagram", diagramProvider);
      foreach (string kind in new string[] { "Class", "Struct", "Enum", "Delegate" })
        diagramProvider.addViewmap(kind, new ClassViewmap());
      diagramProvider.addViewmap("Interface", new InterfaceViewmap());
      foreach (string kind in new string[] { "Package", "Package Diagram", "Class Diagram", "Use Case Diagram", "Activity Diagram", "State Diagram", "Component Diagram", "Deployment Diagram", "Interaction Diagram" })
        diagramProvider.addViewmap(kind, new ClassViewmap());
      diagramProvider.addViewmap("Generalization Link", new GeneralizationLinkViewmap());
      diagramProvider.addViewmap("Implementation Link", new ImplementationLinkViewmap());
      diagramProvider.addViewmap("Association Link", new AssociationLinkViewmap());
      registerExtensionProvider("Module.ExtType.Action", new ClassDiagramActionProvider());
    }
  }

  /// <summary>
  /// The diagram actions of class and package diagrams and of the types they show, as the other
  /// diagram modules register theirs: the platform's paste and DiagramBasics' Show Hidden on the diagram, its cut, copy, paste, delete and open source on types, delete from view on their shortcuts
  /// (open source on members too, delete on the links drawn), and the platform's create actions of members, at their priorities, on
  /// the C# types that may hold them (a VB.NET class's field, function and property, an interface's function and property).
  /// </summary>
  public class ClassDiagramActionProvider : Elrevia.Together.DiagramBasics.Actions.BaseActionExtensionProvider
  {
    private static readonly string[] s_diagrams = { "Class Diagram", "Package Diagram" };
    private static readonly string[] s_types = { "Class", "Interface", "Struct", "Enum", "Delegate" };

    public ClassDiagramActionProvider() : base(s_diagrams)
    {
      foreach (string diagram in s_diagrams)
      {
        AddActionInfo(new ActionInfo("$paste_shortcut", diagram));
        AddActionInfo(new ActionInfo("$paste", diagram));
        AddActionInfo(new ActionInfo("$create_note", diagram, diagram));
        AddActionInfo(new ActionInfo("$create_note_link", (string)null, diagram));
        AddActionInfo(new ActionInfo("$create_object", diagram));
        AddActionInfo(new ActionInfo("$update_diagram", diagram));
        AddActionInfo(new ActionInfo("$select_all", diagram));
        AddActionInfo(new ActionInfo("$show_hide", diagram));
      }
      AddActionInfo(new ActionInfo("$select_element_in_model_view", s_types));
      AddActionInfo(new ActionInfo("$hide", s_types));
      AddActionInfo(new ActionInfo("$show_hide", s_types));
      AddActionInfo(new ActionInfo("$delete_from_view", new string[] { "Class", "Interface", "Struct", "Enum", "Delegate", "Package" }));
      foreach (string edit in new string[] { "$cut", "$copy", "$paste", "$delete", DiagramAction.OPEN_SOURCE })
        AddActionInfo(new ActionInfo(edit, s_types));
      AddActionInfo(new ActionInfo("$delete", new string[] { "Generalization Link", "Implementation Link", "Association Link" }));
      AddActionInfo(new ActionInfo(DiagramAction.OPEN_SOURCE, new string[] { "Attribute", "EnumValue", "Operation", "Constructor", "Destructor", "Property", "Indexer", "Event" }));
      foreach (object[] member in s_members)
      {
        AddAction(new Elrevia.Together.Actions.CreateElementAction((string)member[0], (int)member[1]));
        for (int i = 2; i < member.Length; i++)
          AddActionInfo(new ActionInfo((string)member[0], (string)member[i], null, "csharp"));
      }
      foreach (string kind in new string[] { "Class", "Interface" })
        foreach (string member in new string[] { DiagramAction.CREATE_OPERATION, DiagramAction.CREATE_PROPERTY })
          AddActionInfo(new ActionInfo(member, kind, null, "vbnet"));
      AddActionInfo(new ActionInfo(DiagramAction.CREATE_ATTRIBUTE, "Class", null, "vbnet"));
    }

    /// <summary>Each member command with its priority and the C# kinds that may hold such a member (a parameterless constructor only a class, a value only an enum).</summary>
    private static readonly object[][] s_members =
    {
      new object[] { DiagramAction.CREATE_ATTRIBUTE, DiagramCreateActionPriorities.CREATE_ATTRIBUTE, "Class", "Struct" },
      new object[] { DiagramAction.CREATE_OPERATION, DiagramCreateActionPriorities.CREATE_OPERATION, "Class", "Struct", "Interface" },
      new object[] { DiagramAction.CREATE_CONSTRUCTOR, DiagramCreateActionPriorities.CREATE_CONSTRUCTOR, "Class" },
      new object[] { DiagramAction.CREATE_PROPERTY, DiagramCreateActionPriorities.CREATE_PROPERTY, "Class", "Struct", "Interface" },
      new object[] { DiagramAction.CREATE_INDEXER, DiagramCreateActionPriorities.CREATE_INDEXER, "Class", "Struct", "Interface" },
      new object[] { DiagramAction.CREATE_EVENT, DiagramCreateActionPriorities.CREATE_EVENT, "Class", "Struct", "Interface" },
      new object[] { DiagramAction.CREATE_ENUMVALUE, DiagramCreateActionPriorities.CREATE_ENUM_VALUE, "Enum" },
    };
  }
}

namespace Elrevia.Together.DiagramClass.Viewmap
{
  using Elrevia.Together.DiagramBasics.InplaceEditor;
  using Elrevia.Together.DiagramBasics.Shapes.Link;
  using Elrevia.Together.DiagramBasics.Shapes.Node;
  using Elrevia.Together.DiagramBasics.Viewmap;
  using Elrevia.Together.OpenAPI3.Diagram.Element;
  using Elrevia.Together.OpenAPI3.Diagram.Shape;

  /// <summary>Draws a class, struct, enum or delegate as a box with its stereotype and name.</summary>
  public class ClassViewmap : InplaceViewmap
  {
    protected override IElementShape createTopShape(IDiagramElement diagel)
    {
      return new ClassShape();
    }
  }

  /// <summary>A box holding a type's stereotype and name.</summary>
  public class ClassShape : NamedStereoTopShape
  {
    public ClassShape()
    {
      add(StereotypeShape);
      add(NameLabelShape);
    }
  }

  /// <summary>Draws an interface as a box with its stereotype and name, with in-place editing; a shape of a language module is told whether its reference shows it as a circle.</summary>
  public class InterfaceViewmap : InplaceViewmap
  {
    protected override IElementShape createTopShape(IDiagramElement diagel)
    {
      return new ClassShape();
    }

    protected override void updateTopProperties(IElementShape shape, IDiagramElement diagel)
    {
      base.updateTopProperties(shape, diagel);
      shape.setPropertyValue("$circleView", diagel.getReferenceProperty("$circleView"));
    }
  }

  /// <summary>Draws a generalization as a solid line with a hollow triangle at the parent's end, with its label and stereotype.</summary>
  public class GeneralizationLinkViewmap : LinkViewmap
  {
    protected override void updateCustomProperties(IElementShape shape, IDiagramElement diagel)
    {
      shape.setPropertyValue(LinkShapeStyle.LINESTYLE, LinkShapeStyle.LINESTYLE_SOLID);
      shape.setPropertyValue(LinkShapeStyle.ENDARROW, LinkShapeStyle.POINTER_TRIANGLE);
      ILinkShape link = shape as ILinkShape;
      link.attachLabel("@label", diagel.getEntityProperty("@label"), 3, new PropertyShapeInplace("@label"));
      AttachStereotypeLabel(diagel.getEntityProperty("@stereotype"), link, 2);
    }
  }

  /// <summary>Draws an association as a solid line with its label and the cardinalities of its ends, an aggregation with a hollow and a composition with a filled diamond at its source, as a deployment diagram's aggregates link.</summary>
  public class AssociationLinkViewmap : LinkViewmap
  {
    protected override void updateCustomProperties(IElementShape shape, IDiagramElement diagel)
    {
      ILinkShape link = shape as ILinkShape;
      shape.setPropertyValue(LinkShapeStyle.LINESTYLE, LinkShapeStyle.LINESTYLE_SOLID);
      string type = diagel.getEntityProperty("@link");
      shape.setPropertyValue(LinkShapeStyle.STARTARROW, type == "aggregation" ? LinkShapeStyle.POINTER_RHOMB : type == "aggregationByValue" ? LinkShapeStyle.POINTER_FILLEDRHOMB : LinkShapeStyle.POINTER_NONE);
      link.attachLabel("@label", diagel.getEntityProperty("@label"), 2, new PropertyShapeInplace("@label"));
      link.attachLabel("@clientCardinality", diagel.getEntityProperty("@clientCardinality"), 4, new PropertyShapeInplace("@clientCardinality"));
      link.attachLabel("@supplierCardinality", diagel.getEntityProperty("@supplierCardinality"), 0, new PropertyShapeInplace("@supplierCardinality"));
    }
  }

  /// <summary>Draws an implementation as a generalization, with a dashed line.</summary>
  public class ImplementationLinkViewmap : GeneralizationLinkViewmap
  {
    protected override void updateCustomProperties(IElementShape shape, IDiagramElement diagel)
    {
      base.updateCustomProperties(shape, diagel);
      shape.setPropertyValue(LinkShapeStyle.LINESTYLE, LinkShapeStyle.LINESTYLE_DASHED);
    }
  }
}

namespace Elrevia.Together.DiagramClass.ModelPerformers
{
  /// <summary>Creates a Dependency Link (or a Note Link) where the metadata of its source allows it: to a kind the source's metadata lists for the link.</summary>
  public class DependencyLinkCreatePerformer : Elrevia.Together.ModelBasics.DesignPerformers.DMCreateLinkPerformer
  {
    protected override bool CanCreate(Elrevia.Together.OpenAPI3.Model.Elements.Entity parent, string childMetaclass, Elrevia.Together.OpenAPI3.Model.Elements.Entity template, Elrevia.Together.OpenAPI3.Model.Elements.Entity source, Elrevia.Together.OpenAPI3.Model.Elements.Entity destination)
    {
      string[] kinds = source == null || destination == null ? null : new Elrevia.Together.OpenAPI3.Model.Elements.MetaInfo("rc:" + source.getUniqueName().getMetaclass()).getLinkDestinations(childMetaclass);
      return base.CanCreate(parent, childMetaclass, template, source, destination) && (kinds == null || System.Array.IndexOf(kinds, destination.getUniqueName().getMetaclass()) >= 0);
    }
  }

  /// <summary>Puts an element on a class diagram, as the kind it is.</summary>
  public class DiagramClassReferenceCreatePerformer : Elrevia.Together.ModelBasics.DesignPerformers.ReferenceCreatePerformer
  {
  }

  /// <summary>The class-diagram module's metadata of a class: the links a class may start, the kinds they may end at, and the association it may have to itself.</summary>
  public class ClassMetaData : Elrevia.Together.OpenAPI3.ModuleManager.Basics.NodeMetaData
  {
    public ClassMetaData() : base("Class")
    {
      addOutgoing("Association Link", new string[] { "Class", "Interface", "Struct", "Enum", "Delegate" });
      addOutgoing("Dependency Link", new string[] { "Class", "Interface", "Struct", "Enum", "Delegate", "Package", "Object" });
      addOutgoing("Generalization Link", new string[] { "Class" });
      addOutgoing("Implementation Link", new string[] { "Interface" });
      addOutgoing("Note Link", new string[] { "Note" });
      addSelfLink("Association Link");
    }
  }
}
