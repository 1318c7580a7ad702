/*
 * Registers, for the "csharp" language, which property keys the property browser lists for each
 * model element kind and link kind. Each private method builds one array of "$property." keys and
 * passes it, with a kind name such as "Class" or "Association Link", to the inherited
 * AddPropertyInfo. The constructor calls every method in a fixed sequence, so all registrations
 * exist once construction finishes. Keys under "$property.common." recur across many kinds, while
 * the others belong to a few. Kind names are literal strings, including the spaces in the link
 * names.
 */
using Elrevia.Together.OpenAPI3.ModuleManager;
using Elrevia.Together.OpenAPI3.ModuleManager.Basics;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Utils;

/// <summary>
/// Declares which property keys each element kind and link kind shows for "csharp"; the constructor
/// registers all of them once.
/// </summary>
internal class PropertyInfoProvider : Elrevia.Together.OpenAPI3.ModuleManager.Basics.PropertyExtensionProvider
{
  /// <summary>
  /// Each method runs once. A new kind needs its own method and a call in this list; generalization
  /// and implementation links come from a single call.
  /// </summary>
  public PropertyInfoProvider()
  {
    this.addClassPropertiesValue();
    this.addStructPropertiesValue();
    this.addEnumPropertiesValue();
    this.addDelegatePropertiesValue();
    this.addInterfacePropertiesValue();
    this.addAttributePropertiesValue();
    this.addOperationPropertiesValue();
    this.addConstructorPropertiesValue();
    this.addDestructorPropertiesValue();
    this.addOperatorPropertiesValue();
    this.addPropertyPropertiesValue();
    this.addEventPropertiesValue();
    this.addEnumValuePropertiesValue();
    this.addIndexerPropertiesValue();
    this.addProjectPropertiesValue();
    this.addPackagePropertiesValue();
    this.addGeneralizationLinkPropertiesValue();
    this.addDependencyLinkPropertiesValue();
    this.addAssociationLinkPropertiesValue();
  }

  /// <summary>
  /// Class carries the color keys and author, since and version, as do Struct, Enum, Delegate and
  /// Interface; member kinds such as Attribute and Operation do not.
  /// </summary>
  private void addClassPropertiesValue()
  {
    // Array order is the order the keys are passed to AddPropertyInfo; Class is the only type here
    // with abstract, sealed and class_extends.
    string[] strArray = new string[] { "$property.abstract", "$property.common.alias", "$property.class_extends", "$property.class_implements", "$property.class_stereotype", "$property.file", "$property.common.namespace", "$property.new", "$property.persistent", "$property.sealed", "$property.visibility", "$property.common.name", "$property.common.backgroundcolor", "$property.common.foregroundcolor", "$property.common.author", "$property.common.since", "$property.common.version" };
    this.AddPropertyInfo(strArray, "Class", "csharp");
  }

  /// <summary>
  /// Struct uses common.stereotype where Class and Interface use class_stereotype, and it has no
  /// persistent key.
  /// </summary>
  private void addStructPropertiesValue()
  {
    // Structs get class_implements but no extends, abstract or sealed keys.
    string[] strArray = new string[] { "$property.common.alias", "$property.class_implements", "$property.file", "$property.common.namespace", "$property.common.stereotype", "$property.new", "$property.visibility", "$property.common.name", "$property.common.backgroundcolor", "$property.common.foregroundcolor", "$property.common.author", "$property.common.since", "$property.common.version" };
    this.AddPropertyInfo(strArray, "Struct", "csharp");
  }

  /// <summary>
  /// Enum has Struct's keys minus class_implements, with new placed before the stereotype.
  /// </summary>
  private void addEnumPropertiesValue()
  {
    string[] strArray = new string[] { "$property.common.alias", "$property.file", "$property.common.namespace", "$property.new", "$property.common.stereotype", "$property.visibility", "$property.common.name", "$property.common.backgroundcolor", "$property.common.foregroundcolor", "$property.common.author", "$property.common.since", "$property.common.version" };
    this.AddPropertyInfo(strArray, "Enum", "csharp");
  }

  /// <summary>
  /// Apart from params and return_type, the Delegate list holds Enum's keys in the same order.
  /// </summary>
  private void addDelegatePropertiesValue()
  {
    // Delegates carry params and return_type because they declare a signature.
    string[] strArray = new string[] { "$property.common.alias", "$property.file", "$property.common.namespace", "$property.new", "$property.params", "$property.return_type", "$property.common.stereotype", "$property.visibility", "$property.common.name", "$property.common.backgroundcolor", "$property.common.foregroundcolor", "$property.common.author", "$property.common.since", "$property.common.version" };
    this.AddPropertyInfo(strArray, "Delegate", "csharp");
  }

  /// <summary>
  /// Interface keeps persistent and class_stereotype like Class but drops abstract and sealed;
  /// namespace follows new here, unlike the Class order.
  /// </summary>
  private void addInterfacePropertiesValue()
  {
    // Only interfaces list asCircle; they use interface_extends in place of class_extends and
    // class_implements.
    string[] strArray = new string[] { "$property.common.alias", "$property.class_stereotype", "$property.file", "$property.interface_extends", "$property.new", "$property.common.namespace", "$property.persistent", "$property.visibility", "$property.asCircle", "$property.common.name", "$property.common.backgroundcolor", "$property.common.foregroundcolor", "$property.common.author", "$property.common.since", "$property.common.version" };
    this.AddPropertyInfo(strArray, "Interface", "csharp");
  }

  /// <summary>
  /// Attribute is the only kind with attribute_stereotype and the plain initial key, and it has no
  /// color or author keys.
  /// </summary>
  private void addAttributePropertiesValue()
  {
    // Fields list const, readonly, volatile and initial together; which combinations are allowed
    // is not checked here.
    string[] strArray = new string[] { "$property.common.alias", "$property.associates", "$property.attribute_stereotype", "$property.const", "$property.initial", "$property.new", "$property.readonly", "$property.static", "$property.type", "$property.visibility", "$property.volatile", "$property.common.name" };
    this.AddPropertyInfo(strArray, "Attribute", "csharp");
  }

  /// <summary>
  /// Only Operation lists operation_stereotype and time; input appears only on Operation,
  /// Constructor and Destructor.
  /// </summary>
  private void addOperationPropertiesValue()
  {
    // Operations carry the full set of modifiers: abstract, virtual, override, sealed, static,
    // extern and new.
    string[] strArray = new string[] { "$property.abstract", "$property.common.alias", "$property.associates", "$property.extern", "$property.input", "$property.new", "$property.operation_stereotype", "$property.output", "$property.override", "$property.params", "$property.postcondition", "$property.precondition", "$property.return_type", "$property.sealed", "$property.semantics", "$property.static", "$property.time", "$property.virtual", "$property.visibility", "$property.common.name" };
    this.AddPropertyInfo(strArray, "Operation", "csharp");
  }

  /// <summary>
  /// Operator has no input, output, condition or semantics keys and, unlike Operation, none of
  /// abstract, virtual, override, sealed or new.
  /// </summary>
  private void addOperatorPropertiesValue()
  {
    // Operators use name_ro and static_ro, so their name and static flag appear as separate
    // read-only keys.
    string[] strArray = new string[] { "$property.common.alias", "$property.associates", "$property.extern", "$property.static_ro", "$property.visibility", "$property.common.stereotype", "$property.params", "$property.return_type", "$property.common.name_ro" };
    this.AddPropertyInfo(strArray, "Operator", "csharp");
  }

  /// <summary>
  /// Constructor has no return_type; its list is the Destructor list plus params, static and
  /// visibility.
  /// </summary>
  private void addConstructorPropertiesValue()
  {
    // Constructors use name_ro; static stays editable for static constructors.
    string[] strArray = new string[] { "$property.common.alias", "$property.associates", "$property.extern", "$property.input", "$property.common.stereotype", "$property.output", "$property.params", "$property.postcondition", "$property.precondition", "$property.semantics", "$property.static", "$property.visibility", "$property.common.name_ro" };
    this.AddPropertyInfo(strArray, "Constructor", "csharp");
  }

  private void addDestructorPropertiesValue()
  {
    // Destructors have no params, visibility or static key, and their name is read-only.
    string[] strArray = new string[] { "$property.common.alias", "$property.associates", "$property.extern", "$property.input", "$property.common.stereotype", "$property.output", "$property.postcondition", "$property.precondition", "$property.semantics", "$property.common.name_ro" };
    this.AddPropertyInfo(strArray, "Destructor", "csharp");
  }

  /// <summary>
  /// Property pairs getter with setter and shares abstract, new, override, sealed and virtual with
  /// Indexer and Event; it has output and the condition keys but no input or params.
  /// </summary>
  private void addPropertyPropertiesValue()
  {
    string[] strArray = new string[] { "$property.common.alias", "$property.abstract", "$property.associates", "$property.extern", "$property.getter", "$property.new", "$property.override", "$property.output", "$property.postcondition", "$property.precondition", "$property.common.stereotype", "$property.sealed", "$property.semantics", "$property.setter", "$property.static", "$property.type", "$property.virtual", "$property.visibility", "$property.common.name" };
    this.AddPropertyInfo(strArray, "Property", "csharp");
  }

  /// <summary>
  /// Indexer is Property's list plus params, minus static, output, the condition keys and
  /// semantics.
  /// </summary>
  private void addIndexerPropertiesValue()
  {
    // Indexers list no name key.
    string[] strArray = new string[] { "$property.common.alias", "$property.abstract", "$property.associates", "$property.getter", "$property.new", "$property.override", "$property.params", "$property.common.stereotype", "$property.sealed", "$property.extern", "$property.setter", "$property.type", "$property.virtual", "$property.visibility" };
    this.AddPropertyInfo(strArray, "Indexer", "csharp");
  }

  /// <summary>
  /// Event has Property's keys minus getter, setter, output, precondition, postcondition and
  /// semantics.
  /// </summary>
  private void addEventPropertiesValue()
  {
    string[] strArray = new string[] { "$property.common.alias", "$property.abstract", "$property.associates", "$property.new", "$property.override", "$property.extern", "$property.common.stereotype", "$property.sealed", "$property.static", "$property.type", "$property.virtual", "$property.visibility", "$property.common.name" };
    this.AddPropertyInfo(strArray, "Event", "csharp");
  }

  /// <summary>
  /// EnumValue gets four keys, and its value sits under initial_enum_value.
  /// </summary>
  private void addEnumValuePropertiesValue()
  {
    string[] strArray = new string[] { "$property.common.alias", "$property.common.stereotype", "$property.initial_enum_value", "$property.common.name" };
    this.AddPropertyInfo(strArray, "EnumValue", "csharp");
  }

  /// <summary>
  /// A project shows only its path and a read-only name.
  /// </summary>
  private void addProjectPropertiesValue()
  {
    string[] strArray = new string[] { "$property.path", "$property.common.name_ro" };
    this.AddPropertyInfo(strArray, "Project", "csharp");
  }

  /// <summary>
  /// Package takes diagram_stereotype and the color keys, but no file, visibility or author keys.
  /// </summary>
  private void addPackagePropertiesValue()
  {
    string[] strArray = new string[] { "$property.common.alias", "$property.common.namespace", "$property.common.diagram_stereotype", "$property.common.name", "$property.common.backgroundcolor", "$property.common.foregroundcolor" };
    this.AddPropertyInfo(strArray, "Package", "csharp");
  }

  private void addGeneralizationLinkPropertiesValue()
  {
    // Generalization and implementation links share one array, so a change here affects both link
    // kinds.
    string[] strArray = new string[] { "$property.common.name_ro", "$property.common.client", "$property.common.supplier" };
    this.AddPropertyInfo(strArray, "Generalization Link", "csharp");
    this.AddPropertyInfo(strArray, "Implementation Link", "csharp");
  }

  /// <summary>
  /// Dependency links add both roles, a label and link_stereotype to the three generalization keys,
  /// with the name still read-only.
  /// </summary>
  private void addDependencyLinkPropertiesValue()
  {
    string[] strArray = new string[] { "$property.common.name_ro", "$property.common.client", "$property.common.supplier", "$property.common.supplier_role", "$property.common.client_role", "$property.common.label", "$property.common.link_stereotype" };
    this.AddPropertyInfo(strArray, "Dependency Link", "csharp");
  }

  /// <summary>
  /// Association holds every Dependency key and is the only link kind with link_type and directed.
  /// </summary>
  private void addAssociationLinkPropertiesValue()
  {
    // Association links add cardinality, qualifier and role keys for each end, plus direction and
    // the associated class.
    string[] strArray = new string[] { "$property.common.name_ro", "$property.common.client", "$property.common.supplier", "$property.common.label", "$property.common.client_cardinality", "$property.common.client_qualifier", "$property.common.client_role", "$property.common.supplier_cardinality", "$property.common.supplier_qualifier", "$property.common.supplier_role", "$property.common.link_type", "$property.common.directed", "$property.common.associated_class", "$property.common.link_stereotype" };
    this.AddPropertyInfo(strArray, "Association Link", "csharp");
  }

}
