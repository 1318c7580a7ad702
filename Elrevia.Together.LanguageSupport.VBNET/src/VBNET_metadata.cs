/*
 * Declares the model metadata for VB.NET projects, packages, modules and diagrams: which child
 * metaclasses each node may contain and, for modules, which link kinds may leave them and toward
 * which targets. Projects, packages and both diagram kinds add only Module as a child here.
 * Modules hold the types and members.
 */
using Elrevia.Together.OpenAPI3.ModuleManager;
using Elrevia.Together.OpenAPI3.ModuleManager.FormatFile;
using Elrevia.Together.OpenAPI3.ModuleManager.Basics;
using Elrevia.Together.InternalAPI.Util;
using System;

class ProjectMetaData : MetaData {
  public ProjectMetaData() : base("Project", "Category_Project") {
    addChild("Module");
  }
}
class PackageMetaData : MetaData {
  public PackageMetaData() : base("Package", "Category_Node") {
    //relationships
    addChild("Module");
  }
}
class ModuleMetaData : MetaData {
  public ModuleMetaData() : base("Module", "Category_Node") {
    //relationships
    addChild("Class");
    addChild("Interface");
    addChild("Struct");
    addChild("Enum");
    addChild("Delegate");
    addChild("Event");
    addChild("Attribute");
    addChild("Operation");
    addChild("Property");
    addChild("Constructor");
    // Each addOutgoing pairs a link kind with the metaclasses it may point to. Association links
    // leave out Object, Package and Module, which dependency links allow.
    addOutgoing("Dependency Link", new string[]{"Class", "Interface", "Object", "Package", "Struct", "Enum", "Delegate", "Module"});
    addOutgoing("Association Link", new string[]{"Interface", "Class", "Struct", "Delegate", "Enum"});
    addOutgoing("Note Link", new string[]{"Note"});
  }
}
class PackageDiagramMetaData : DiagramMetaData {
  public PackageDiagramMetaData() : base("Package Diagram") {
    addChild("Module");
  }
}
class ClassDiagramMetaData : DiagramMetaData {
  public ClassDiagramMetaData() : base("Class Diagram") {
    addChild("Module");
  }
}
