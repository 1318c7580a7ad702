/*
 * Declares the structural rules of the activity diagram as metadata objects, one per node, link or
 * diagram metaclass, each built entirely in its constructor from the metaclass name passed to the
 * base. Node entries list child metaclasses with addChild, outgoing link types with their target
 * metaclasses with addOutgoing, and, for some, a Transition self link. The eight-name Transition
 * target list is written out separately in each class that uses it. Changing which metaclasses a
 * Transition may reach means editing every copy.
 */
using System;
using Elrevia.Together.OpenAPI3.ModuleManager.Basics;

namespace Elrevia.Together.DiagramActivity.ModelPerformers
{
  /// <summary>
  /// An Activity lists Internal Transition and Deferred Event as children, the same two metaclasses
  /// ActivityShape registers compartments for.
  /// </summary>
  public class ActivityData : Elrevia.Together.OpenAPI3.ModuleManager.Basics.NodeMetaData
  {
    public ActivityData() : base("Activity")
    {
      base.addChild("Internal Transition");
      base.addChild("Deferred Event");
      // Start State is absent from this target list, as from every other Transition target list
      // here, so no Transition declared in this file ends at a Start State.
      base.addOutgoing("Transition",new string[]{"State","Activity","Decision","Signal Receipt","Signal Sending","History","End State","Synchronization Bar"});
      // Object Flow runs from Activity, and from Signal Sending, to Object. ObjectData declares
      // the reverse direction.
      base.addOutgoing("Object Flow",new string[]{"Object"});
      base.addOutgoing("Note Link",new string[]{"Note"});
      // Also used by Decision, Signal Receipt, Signal Sending, State and History; Start State and
      // Synchronization Bar declare Transition targets but no self link.
      this.addSelfLink("Transition");

    }
  }//ActivityData

  public class DecisionData : Elrevia.Together.OpenAPI3.ModuleManager.Basics.NodeMetaData
  {
    public DecisionData() : base("Decision")
    {
      base.addOutgoing("Transition",new string[]{"State","Activity","Decision","Signal Receipt","Signal Sending","History","End State","Synchronization Bar"});
      base.addOutgoing("Note Link",new string[]{"Note"});
      this.addSelfLink("Transition");

    }
  }//DecisionData

  public class SignalReceiptData : Elrevia.Together.OpenAPI3.ModuleManager.Basics.NodeMetaData
  {
    public SignalReceiptData() : base("Signal Receipt")
    {
      base.addOutgoing("Transition",new string[]{"State","Activity","Decision","Signal Receipt","Signal Sending","History","End State","Synchronization Bar"});
      base.addOutgoing("Note Link",new string[]{"Note"});
      this.addSelfLink("Transition");

    }
  }//SignalReceiptData

  public class SignalSendingData : Elrevia.Together.OpenAPI3.ModuleManager.Basics.NodeMetaData
  {
    public SignalSendingData() : base("Signal Sending")
    {
      base.addOutgoing("Transition",new string[]{"State","Activity","Decision","Signal Receipt","Signal Sending","History","End State","Synchronization Bar"});
      base.addOutgoing("Object Flow",new string[]{"Object"});
      base.addOutgoing("Note Link",new string[]{"Note"});
      this.addSelfLink("Transition");

    }
  }//SignalSendingData

  /// <summary>
  /// Object takes part in Object Flow as a source, but only toward Signal Receipt, Activity and
  /// Synchronization Bar, and it declares no Transition.
  /// </summary>
  public class ObjectData : Elrevia.Together.OpenAPI3.ModuleManager.Basics.NodeMetaData
  {
    public ObjectData() : base("Object")
    {
      base.addOutgoing("Object Flow",new string[]{"Signal Receipt","Activity","Synchronization Bar"});
      base.addOutgoing("Note Link",new string[]{"Note"});

    }
  }//ObjectData

  /// <summary>
  /// State lists more children than any other node here. It adds History, Internal Transition and
  /// Deferred Event, which Swimlane lacks, and it can contain further States.
  /// </summary>
  public class StateData : Elrevia.Together.OpenAPI3.ModuleManager.Basics.NodeMetaData
  {
    public StateData() : base("State")
    {
      base.addChild("Activity");
      base.addChild("Signal Receipt");
      base.addChild("Signal Sending");
      base.addChild("Decision");
      base.addChild("State");
      base.addChild("Start State");
      base.addChild("End State");
      base.addChild("History");
      base.addChild("Synchronization Bar");
      base.addChild("Object");
      base.addChild("Note");
      base.addChild("Internal Transition");
      base.addChild("Deferred Event");
      base.addOutgoing("Transition",new string[]{"State","Activity","Decision","Signal Receipt","Signal Sending","History","End State","Synchronization Bar"});
      base.addOutgoing("Note Link",new string[]{"Note"});
      this.addSelfLink("Transition");

    }
  }//StateData

  /// <summary>
  /// Internal Transition and Deferred Event register no children or links; they appear only as
  /// children of Activity and State.
  /// </summary>
  public class InternalTransitionData : Elrevia.Together.OpenAPI3.ModuleManager.Basics.NodeMetaData
  {
    public InternalTransitionData() : base("Internal Transition")
    {

    }
  }//InternalTransitionData

  public class DeferredEventData : Elrevia.Together.OpenAPI3.ModuleManager.Basics.NodeMetaData
  {
    public DeferredEventData() : base("Deferred Event")
    {

    }
  }//DeferredEventData

  public class HistoryData : Elrevia.Together.OpenAPI3.ModuleManager.Basics.NodeMetaData
  {
    public HistoryData() : base("History")
    {
      base.addOutgoing("Transition",new string[]{"State","Activity","Decision","Signal Receipt","Signal Sending","History","End State","Synchronization Bar"});
      base.addOutgoing("Note Link",new string[]{"Note"});
      this.addSelfLink("Transition");

    }
  }//HistoryData

  /// <summary>
  /// Start State declares outgoing Transitions but, unlike most Transition sources, no self link.
  /// </summary>
  public class StartData : Elrevia.Together.OpenAPI3.ModuleManager.Basics.NodeMetaData
  {
    public StartData() : base("Start State")
    {
      base.addOutgoing("Transition",new string[]{"State","Activity","Decision","Signal Receipt","Signal Sending","History","End State","Synchronization Bar"});
      base.addOutgoing("Note Link",new string[]{"Note"});

    }
  }//StartData

  /// <summary>
  /// End State declares no outgoing Transition, only a Note Link, so in this file it is a
  /// Transition target only.
  /// </summary>
  public class EndData : Elrevia.Together.OpenAPI3.ModuleManager.Basics.NodeMetaData
  {
    public EndData() : base("End State")
    {
      base.addOutgoing("Note Link",new string[]{"Note"});

    }
  }//EndData

  /// <summary>
  /// Synchronization Bar is a Transition target of itself through the target list, yet has no
  /// addSelfLink call, unlike Activity or State.
  /// </summary>
  public class ForkJoinData : Elrevia.Together.OpenAPI3.ModuleManager.Basics.NodeMetaData
  {
    public ForkJoinData() : base("Synchronization Bar")
    {
      base.addOutgoing("Transition",new string[]{"State","Activity","Decision","Signal Receipt","Signal Sending","History","End State","Synchronization Bar"});
      base.addOutgoing("Note Link",new string[]{"Note"});

    }
  }//ForkJoinData

  /// <summary>
  /// A Swimlane accepts the same node children as the diagram, except Swimlane itself, so lanes do
  /// not nest under these rules.
  /// </summary>
  public class SwimLaneData : Elrevia.Together.OpenAPI3.ModuleManager.Basics.NodeMetaData
  {
    public SwimLaneData() : base("Swimlane")
    {
      base.addChild("Activity");
      base.addChild("Signal Receipt");
      base.addChild("Signal Sending");
      base.addChild("Decision");
      base.addChild("State");
      base.addChild("Start State");
      base.addChild("End State");
      base.addChild("Synchronization Bar");
      base.addChild("Object");
      base.addChild("Note");
      base.addOutgoing("Note Link",new string[]{"Note"});

    }
  }//SwimLaneData

  /// <summary>
  /// Both link metadata classes only name their metaclass and add no rules.
  /// </summary>
  public class TransitionLinkData : Elrevia.Together.OpenAPI3.ModuleManager.Basics.LinkMetaData
  {
    public TransitionLinkData() : base("Transition")
    {

    }
  }//TransitionLinkData

  public class ObjectFlowLinkData : Elrevia.Together.OpenAPI3.ModuleManager.Basics.LinkMetaData
  {
    public ObjectFlowLinkData() : base("Object Flow")
    {

    }
  }//ObjectFlowLinkData

  /// <summary>
  /// The diagram's children are the top-level nodes plus Swimlane. History, Internal Transition and
  /// Deferred Event are absent and can only appear inside their listed parents.
  /// </summary>
  public class DiagramActivityData : Elrevia.Together.OpenAPI3.ModuleManager.Basics.DiagramMetaData
  {
    public DiagramActivityData() : base("Activity Diagram")
    {
      base.addChild("Activity");
      base.addChild("Signal Receipt");
      base.addChild("Signal Sending");
      base.addChild("Decision");
      base.addChild("State");
      base.addChild("Start State");
      base.addChild("End State");
      base.addChild("Synchronization Bar");
      base.addChild("Object");
      base.addChild("Note");
      base.addChild("Swimlane");

    }
  }//DiagramActivityData


}//ModelPerformers
