/*
 * Sets up the inspector properties for interaction-diagram elements. The constructor runs nine
 * steps in a fixed order. It first adds property factories for objects, message links and
 * statement blocks, plus two editors. It then groups property ids into named sets for activations,
 * statement blocks, objects, message links and the diagram. Each generic factory takes an id, a
 * second key string, an optional editor id and a category, and reads its display name and
 * description from the caller's resource provider. The sets refer to properties only by id strings
 * that match the ids given to the factories.
 */
using System;

using Elrevia.Together.OpenAPI3.Inspector;
using Elrevia.Together.OpenAPI3.Resources;

/// <summary>
/// This class has the same simple name as the base class it extends, so the base is written with
/// its full namespace.
/// </summary>
internal class PropertyExtensionProvider : Elrevia.Together.OpenAPI3.ModuleManager.Basics.PropertyExtensionProvider
{
  /// <summary>
  /// Factories and editors are added before any set, so the ids created here exist before the lists
  /// that name them. The sets are added in a different order from the factories.
  /// </summary>
  public PropertyExtensionProvider()
  {
    addObjectProperties();
    addMessageLinkProperties();
    addStatementBlockProperties();
    addEditorProperties();
    addActivationPropertySets();
    addStatementBlockPropertySets();
    addObjectPropertySets();
    addMessageLinkPropertySets();
    addInteractionDiagramPropertySets();
  }

  private void addObjectProperties()
  {
    // The provider is fetched again in each method. Every display name and description below is
    // read from it by resource key.
    IResProvider m_aProvider = ResourcesAccess.ResManager.CallerResourceProvider();
    // The four leading strings are the id, the key, the editor id "$editor.boolean" and the
    // category.
    AddPropertyFactory(new Elrevia.Together.OpenAPI3.Inspector.Basics.PropertyFactory(
      "$property.object.active", "$active", "$editor.boolean", "$property.category.general",
      m_aProvider.GetString("Property.Object.Active.DisplayName"),
      m_aProvider.GetString("Property.Object.Active.Description")));
    AddPropertyFactory(new Elrevia.Together.OpenAPI3.Inspector.Basics.PropertyFactory(
      "$property.object.concurrent", "$concurrent", "$editor.boolean", "$property.category.general",
      m_aProvider.GetString("Property.Object.Concurrent.DisplayName"),
      m_aProvider.GetString("Property.Object.Concurrent.Description")));
    // This factory takes no arguments. The object set lists "$property.object.instantiates" at
    // this same position.
    AddPropertyFactory(new InstantiatesPropertyFactory());
    AddPropertyFactory(new Elrevia.Together.OpenAPI3.Inspector.Basics.PropertyFactory(
      "$property.object.multiple_instance", "$multiple_instance", "$editor.boolean", "$property.category.general",
      m_aProvider.GetString("Property.Object.MultipleInstance.DisplayName"),
      m_aProvider.GetString("Property.Object.MultipleInstance.Description")));
    // Persistence uses an object-specific editor id instead of the boolean one.
    AddPropertyFactory(new Elrevia.Together.OpenAPI3.Inspector.Basics.PropertyFactory(
      "$property.object.persistence", "$persistence", "$editor.object.persistence", "$property.category.general",
      m_aProvider.GetString("Property.Object.Pesistence.DisplayName"),
      m_aProvider.GetString("Property.Object.Pesistence.Description")));
    // Only three strings come before the display name here, so the state property gets no editor
    // id.
    AddPropertyFactory(new Elrevia.Together.OpenAPI3.Inspector.Basics.PropertyFactory(
      "$property.object.state", "$state", "$property.category.general",
      m_aProvider.GetString("Property.Object.State.DisplayName"),
      m_aProvider.GetString("Property.Object.State.Description")));
    // This key starts with "@" instead of "$" and is passed as it stands.
    AddPropertyFactory(new Elrevia.Together.OpenAPI3.Inspector.Basics.PropertyFactory(
      "$property.object.stereotype", "@stereotype", "$editor.object.stereotype", "$property.category.general",
      m_aProvider.GetString("Property.Object.Stereotype.DisplayName"),
      m_aProvider.GetString("Property.Object.Stereotype.Description")));
  }

  private void addMessageLinkProperties()
  {
    IResProvider m_aProvider = ResourcesAccess.ResManager.CallerResourceProvider();
    // Message-link keys are bare words such as "Arguments", unlike the object keys, which start
    // with "$".
    AddPropertyFactory(new Elrevia.Together.OpenAPI3.Inspector.Basics.PropertyFactory(
      "$property.messagelink.arguments", "Arguments", "$property.category.general",
      m_aProvider.GetString("Property.MessageLink.Arguments.DisplayName"),
      m_aProvider.GetString("Property.MessageLink.Arguments.Description")));
    AddPropertyFactory(new Elrevia.Together.OpenAPI3.Inspector.Basics.PropertyFactory(
      "$property.messagelink.condition", "$condition", "$property.category.general",
      m_aProvider.GetString("Property.MessageLink.Condition.DisplayName"),
      m_aProvider.GetString("Property.MessageLink.Condition.Description")));
    // Creation and destruction come from dedicated factories. The message-link set names
    // "$property.messagelink.creation" and "$property.messagelink.destruction" at these positions.
    AddPropertyFactory(new MessageLinkCreationPropertyFactory());
    AddPropertyFactory(new MessageLinkDestructionPropertyFactory());
    AddPropertyFactory(new Elrevia.Together.OpenAPI3.Inspector.Basics.PropertyFactory(
      "$property.messagelink.execution_time", "ExecutionTime", "$property.category.general",
      m_aProvider.GetString("Property.MessageLink.ExecutionTime.DisplayName"),
      m_aProvider.GetString("Property.MessageLink.ExecutionTime.Description")));
    AddPropertyFactory(new Elrevia.Together.OpenAPI3.Inspector.Basics.PropertyFactory(
      "$property.messagelink.iteration", "Iteration", "$property.category.general",
      m_aProvider.GetString("Property.MessageLink.Iteration.DisplayName"),
      m_aProvider.GetString("Property.MessageLink.Iteration.Description")));
    AddPropertyFactory(new Elrevia.Together.OpenAPI3.Inspector.Basics.PropertyFactory(
      "$property.messagelink.nonatomic_delivery", "NonatomicDelivery", "$editor.boolean", "$property.category.general",
      m_aProvider.GetString("Property.MessageLink.NonAtomicDelivery.DisplayName"),
      m_aProvider.GetString("Property.MessageLink.NonAtomicDelivery.Description")));
    AddPropertyFactory(new Elrevia.Together.OpenAPI3.Inspector.Basics.PropertyFactory(
      "$property.messagelink.return", "Return", "$property.category.general",
      m_aProvider.GetString("Property.MessageLink.Return.DisplayName"),
      m_aProvider.GetString("Property.MessageLink.Return.Description")));
    AddPropertyFactory(new Elrevia.Together.OpenAPI3.Inspector.Basics.PropertyFactory(
      "$property.messagelink.return_arrow", "ReturnArrow", "$editor.boolean", "$property.category.general",
      m_aProvider.GetString("Property.MessageLink.ReturnArrow.DisplayName"),
      m_aProvider.GetString("Property.MessageLink.ReturnArrow.Description")));
    // This one is built with DesignPropertyFactory from another namespace and an explicit null
    // editor, unlike the generic factories around it.
    AddPropertyFactory(new Elrevia.Together.DiagramBasics.Properties.DesignPropertyFactory(
      "$property.messagelink.sequence_number", "SequenceNumber", null, "$property.category.general",
      m_aProvider.GetString("Property.MessageLink.SequenceNumber.DisplayName"),
      m_aProvider.GetString("Property.MessageLink.SequenceNumber.Description")));
    // The editor id here matches the id that MessageLinkSynchronizationEditor passes to its base
    // constructor, and addEditorProperties registers that editor.
    AddPropertyFactory(new Elrevia.Together.OpenAPI3.Inspector.Basics.PropertyFactory(
      "$property.messagelink.synchronization", "Synchronization", "$editor.messagelink.synchronization", "$property.category.general",
      m_aProvider.GetString("Property.MessageLink.Synchronization.DisplayName"),
      m_aProvider.GetString("Property.MessageLink.Synchronization.Description")));
    AddPropertyFactory(new OperationPropertyFactory());
    // PropertyAttributes.PA_READONLY is passed between the null editor and the category, so this
    // id carries the read-only attribute. The message-link set lists it right after
    // "$property.messagelink.operation".
    AddPropertyFactory(new Elrevia.Together.OpenAPI3.Inspector.Basics.PropertyFactory(
      "$property.messagelink.operation.in", "OperationClass", null, PropertyAttributes.PA_READONLY, "$property.category.general",
      m_aProvider.GetString("Property.MessageLink.Operation.In.DisplayName"),
      m_aProvider.GetString("Property.MessageLink.Operation.In.Description")));
  }

  private void addStatementBlockProperties()
  {
    IResProvider m_aProvider = ResourcesAccess.ResManager.CallerResourceProvider();
    // The type property uses the editor id "$editor.statementblock.type". The condition property
    // comes from its own factory on the next call.
    AddPropertyFactory(new Elrevia.Together.OpenAPI3.Inspector.Basics.PropertyFactory(
      "$property.statementblock.type", "StatementType", "$editor.statementblock.type", "$property.category.general",
      m_aProvider.GetString("Property.Statement.Type.DisplayName"),
      m_aProvider.GetString("Property.Statement.Type.Description")));
    AddPropertyFactory(new StatementConditionPropertyFactory());
  }

  private void addEditorProperties()
  {
    // Only two editors are added here. The boolean, persistence and stereotype editor ids named by
    // the factories above are not created in this class.
    AddPropertyEditor(new Elrevia.Together.DiagramInteraction.Properties.MessageLinkSynchronizationEditor());
    AddPropertyEditor(new Elrevia.Together.DiagramInteraction.Properties.StatementBlockTypeEditor());
  }

  private void addObjectPropertySets()
  {
    // There are ten ids: the seven object properties in the order their factories were added, then
    // three common ids that are not created in this class.
    String[] propertyNames = new String[]{
                                           "$property.object.active",
                                           "$property.object.concurrent",
                                           "$property.object.instantiates",
                                           "$property.object.multiple_instance",
                                           "$property.object.persistence",
                                           "$property.object.state",
                                           "$property.object.stereotype",
                                           "$property.common.name",
                                           "$property.common.backgroundcolor",
                                           "$property.common.foregroundcolor"
    };
    AddPropertyInfo(propertyNames, "Object");
  }

  private void addActivationPropertySets()
  {
    // Activations get only the three common ids, because no activation-specific property is
    // created in this class.
    String[] propertyNames = new String[]{
                                           "$property.common.name",
                                           "$property.common.backgroundcolor",
                                           "$property.common.foregroundcolor"
    };
    AddPropertyInfo(propertyNames, "Activation");
  }

  private void addStatementBlockPropertySets()
  {
    // The list holds the same three common ids, then the statement-block type and condition ids.
    String[] propertyNames = new String[]{
                                           "$property.common.name",
                                           "$property.common.backgroundcolor",
                                           "$property.common.foregroundcolor",
                                           "$property.statementblock.type",
                                           "$property.statementblock.condition"
    };
    // The set label is "Conditional Block", which differs from the statement-block wording used in
    // the method and ids.
    AddPropertyInfo(propertyNames, "Conditional Block");
  }

  private void addMessageLinkPropertySets()
  {
    // There are twenty ids: thirteen message-link ids in the order the factories were added, then
    // seven common ids.
    String[] propertyNames = new String[]{
                                           "$property.messagelink.arguments",
                                           "$property.messagelink.condition",
                                           "$property.messagelink.creation",
                                           "$property.messagelink.destruction",
                                           "$property.messagelink.execution_time",
                                           "$property.messagelink.iteration",
                                           "$property.messagelink.nonatomic_delivery",
                                           "$property.messagelink.return",
                                           "$property.messagelink.return_arrow",
                                           "$property.messagelink.sequence_number",
                                           "$property.messagelink.synchronization",
                                           "$property.messagelink.operation",
                                           "$property.messagelink.operation.in",
                                           "$property.common.name",
                                           "$property.common.send_time",
                                           "$property.common.receive_time",
                                           "$property.common.client",
                                           "$property.common.supplier",
                                           "$property.common.label",
                                           "$property.common.constraint"
    };
    AddPropertyInfo(propertyNames, "Message Link");
  }

  private void addInteractionDiagramPropertySets()
  {
    // The diagram set has four common ids only, because this class creates no diagram-level
    // factory.
    String[] propertyNames = new String[]{
                                           "$property.common.alias",
                                           "$property.common.name",
                                           "$property.common.diagram_type",
                                           "$property.common.diagram_stereotype"
    };
    AddPropertyInfo(propertyNames, "Interaction Diagram");
  }
}
