/*
 * Registers the property inspector entries for the activity diagram metaclasses. The constructor
 * calls one private method per group. AddGeneral creates factories for the two activity-specific
 * keys, action expression and signal signature, with display names and descriptions read from the
 * caller's resource provider. Each other method builds a list of property keys and binds it to one
 * or two metaclass names with AddPropertyInfo.
 */
using System;
using Elrevia.Together.OpenAPI3.Inspector;
using Elrevia.Together.OpenAPI3.Inspector.Basics;
using Elrevia.Together.OpenAPI3.ModuleManager.Basics;
using  Elrevia.Together.OpenAPI3.Resources;

namespace Elrevia.Together.DiagramActivity.Properties
{
  public class ActivityPropertyProvider : Elrevia.Together.OpenAPI3.ModuleManager.Basics.PropertyExtensionProvider
  {
    public ActivityPropertyProvider()
    {
      // AddGeneral runs first, creating the factories for the two activity-specific keys that
      // later lists refer to.
      AddGeneral();
      AddStateProperty();
      AddSignalProperty();
      AddLinkProperty();
      AddDiagramProperty();
      AddDecisionProperty();
    }

    private void AddGeneral()
    {
      // Resource strings are read once here, at construction, and passed into the factories as
      // plain strings.
      IResProvider resProvider = ResourcesAccess.ResManager.CallerResourceProvider();
      base.AddPropertyFactory(new PropertyFactory("$property.activity.action_expression",
                "$name",
                "$property.category.general",
                resProvider.GetString("Property.Activity.ActionExpression.DisplayName"),
                resProvider.GetString("Property.Activity.ActionExpression.Description")));

      base.AddPropertyFactory(new PropertyFactory("$property.activity.signal_signature",
                "$name",
                "$property.category.general",
                resProvider.GetString("Property.Activity.SignalSignature.DisplayName"),
                resProvider.GetString("Property.Activity.SignalSignature.Description")));
    }

    private void AddStateProperty()
    {
      string[] openProperties = 
      {
        "$property.activity.action_expression",
        "$property.common.foregroundcolor",
        "$property.common.backgroundcolor",
        "$property.common.stereotype"};
      // Activity is the only metaclass here bound to the action expression key.
      base.AddPropertyInfo(openProperties,"Activity");
    }

    private void AddSignalProperty()
    {
      string[] openProperties = 
      {
        "$property.activity.signal_signature",
        "$property.common.foregroundcolor",
        "$property.common.backgroundcolor",
        "$property.common.stereotype"};
      // Signal Sending and Signal Receipt are given the same array instance, so both show the same
      // four properties.
      base.AddPropertyInfo(openProperties,"Signal Sending");
      base.AddPropertyInfo(openProperties,"Signal Receipt");
    }

    private void AddDecisionProperty()
    {
      string[] openProperties = 
      {
        "$property.common.name",
        "$property.common.foregroundcolor",
        "$property.common.backgroundcolor",
        "$property.common.stereotype"};
      // Decision and Swimlane share this list; unlike Activity and the signals, their first entry
      // is the common name key.
      base.AddPropertyInfo(openProperties,"Decision");
      base.AddPropertyInfo(openProperties,"Swimlane");
    }

    private void AddLinkProperty()
    {
      string[] openProperties = 
      {
        "$property.common.name",
        "$property.common.client",
        "$property.common.supplier",
        "$property.common.link_stereotype",
        "$property.common.label"};
      // Only Object Flow gets this link list here; no list in this file is bound to Transition.
      base.AddPropertyInfo(openProperties,"Object Flow");
    }

    private void AddDiagramProperty()
    {
      // The diagram list includes a statechart key, target class, alongside the common diagram
      // keys.
      string[] openProperties = 
      {
        "$property.common.alias",
        "$property.common.name",
        "$property.common.diagram_type",
        "$property.common.diagram_stereotype",
        "$property.statechart.target_class"};
      base.AddPropertyInfo(openProperties,"Activity Diagram");
    }
  }//class
}
