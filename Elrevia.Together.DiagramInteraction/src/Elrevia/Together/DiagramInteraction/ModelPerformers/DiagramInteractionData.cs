/*
 * Declares what an interaction diagram may hold. The diagram holds objects and notes, objects hold
 * activations, and activations and conditional blocks may nest in each other. Each node type lists
 * the links it may send, the node types each link may reach, and the links allowed to loop back
 * onto itself.
 */
#region Using directives

using Elrevia.Together.OpenAPI3.ModuleManager.Basics;


#endregion


namespace Elrevia.Together.DiagramInteraction.ModelPerformers {
  /// Interaction diagram data, determines the Diagram Type, the metaclass and
  /// containment.
  public class DiagramInteractionData : DiagramMetaData {
    /// ctor()
    public DiagramInteractionData() : base("Interaction Diagram") {
      addChild("Object");
      addChild("Note");
    }
  }//class DiagramInteractionData

  public class InteractionObjectData : NodeMetaData {
    public InteractionObjectData() : base ("Object") {
      addChild("Activation");
      // Each of these four object-to-object link kinds names only "Object" as a target, so none of
      // them can end on an activation.
      addOutgoing("Message Link", "Object");
      addOutgoing("Collaboration Link", "Object");      
      addOutgoing("Aggregates Link", "Object");
      addOutgoing("Association Link", "Object");
      addOutgoing("Note Link", "Note");
      // Message and collaboration links may start and end on the same object, but aggregation and
      // association links may not.
      addSelfLink("Message Link");
      addSelfLink("Collaboration Link");
    } //ctor
  } //class InteractionObjectData

  public class ActivationData : NodeMetaData {
    public ActivationData() : base("Activation") {      
      addChild("Activation");
      addChild("Conditional Block");
      addOutgoing("Message Link", "Object", "Activation", "Conditional Block");
      // Unlike a message link, a return link may not end directly on an object, only on an
      // activation or a conditional block.
      addOutgoing("Return Link", "Activation", "Conditional Block");
      addOutgoing("Note Link", "Note");
      addSelfLink("Message Link");
    } //ctor
  } //class ActivationData

  public class StatementBlockData : NodeMetaData {
    /// <summary>
    /// This class registers the "Conditional Block" metaclass. Its rules repeat the activation's,
    /// except that it has no Return Link entry.
    /// </summary>
    public StatementBlockData() : base("Conditional Block") {      
      addChild("Activation");
      addChild("Conditional Block");
      addOutgoing("Message Link", "Object", "Activation", "Conditional Block");
      addOutgoing("Note Link", "Note");
      addSelfLink("Message Link");
    } //ctor
  }


  public class MessageLinkData : LinkMetaData {
    public MessageLinkData() : base("Message Link") {
      // A message link may carry a dependency link only to an operation, constructor or
      // destructor.
      addOutgoing("Dependency Link", "Operation", "Constructor", "Destructor");
    } //ctor
  } //MessageLinkData

  public class CollaborationLinkData : LinkMetaData {
    /// <summary>
    /// It has no children and no outgoing links of its own.
    /// </summary>
    public CollaborationLinkData() : base("Collaboration Link") { } //ctor
  } //CollaborationLinkData

  public class ReturnLinkData : LinkMetaData {
    public ReturnLinkData() : base("Return Link") { } //ctor
  } //class ReturnLinkData
}
