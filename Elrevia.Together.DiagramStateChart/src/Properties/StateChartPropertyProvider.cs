/*
 * Registers the inspector properties for state diagram elements and says which property ids each
 * element kind shows. The constructor first creates one property factory per statechart-specific
 * id; each factory binds an id to a stored element attribute, a category and localized display
 * text. It then attaches lists of ids to element kinds named as in this module's NodeMetaData and
 * DiagramMetaData classes. Kind strings and ids are matched only as text, so they must agree
 * character for character. Several ids share one attribute, so different element kinds can edit
 * the same stored value under their own id.
 */
using System;

using Elrevia.Together.OpenAPI3.ModuleManager.Basics;
using Elrevia.Together.OpenAPI3.Resources;


namespace Elrevia.Together.DiagramStateChart.Properties
{
  /**
    *The property extender for StateChart.
    */
  public class StateChartPropertyProvider : PropertyExtensionProvider
  {
    /**
     *Constructor
     */
    public StateChartPropertyProvider()
    {
      // Factories are registered first, so every statechart id named by the per-element lists
      // already has a factory when those lists are added.
      this.LocalFactoriesLoad();
      this.LocalDefaultPropertyIdsLoad();
    }

    private void LocalFactoriesLoad()
    {
      // One resource provider, fetched once, supplies every display name and description string
      // below.
      IResProvider resources = ResourcesAccess.ResManager.CallerResourceProvider();

      // This id string must stay identical to the one in the Synchronization Bar list further
      // down, because the two are matched only as text.
      this.AddPropertyFactory(new Elrevia.Together.OpenAPI3.Inspector.Basics.PropertyFactory
                              ("$property.statechart.synchroniztionCondition",
                               "@syncCondition",
                               "$property.category.general",
                               resources.GetString("Property.Statechart.Sync.DisplayName"),
                               resources.GetString("Property.Statechart.Sync.Description")));

      // This factory takes an extra editor argument, so the history deep flag is edited as a
      // boolean. Its "$deep" attribute is the one HistoryViewmap passes to HistoryShape to choose
      // between "H" and "H*".
      this.AddPropertyFactory(new Elrevia.Together.OpenAPI3.Inspector.Basics.PropertyFactory
                              ("$property.statechart.deep",
                               "$deep", "$editor.boolean",
                               "$property.category.general",
                               resources.GetString("Property.Statechart.Deep.DisplayName"),
                               resources.GetString("Property.Statechart.Deep.Description")));

      // Each transition attribute gets two ids: a plain one listed for Transition and an "itran_"
      // one listed for Internal Transition. Both ids edit the same attribute with the same display
      // text, here "$action_expression".
      this.AddPropertyFactory(new Elrevia.Together.OpenAPI3.Inspector.
                              Basics.PropertyFactory("$property.statechart.action_expression",
                                                     "$action_expression",
                                                     "$property.category.general",
                                                     resources.GetString("Property.Statechart.AExpression.DisplayName"),
                                                     resources.GetString("Property.Statechart.AExpression.Description")));
      // This has the same attribute and text as the plain action expression id; only the id
      // differs, so Internal Transition can list it separately.
      this.AddPropertyFactory(new Elrevia.Together.OpenAPI3.Inspector.
                              Basics.PropertyFactory("$property.statechart.itran_action_expression",
                                                     "$action_expression",
                                                     "$property.category.general",
                                                     resources.GetString("Property.Statechart.AExpression.DisplayName"),
                                                     resources.GetString("Property.Statechart.AExpression.Description")));

      // These two event ids are listed only for Transition; the Deferred Event list uses the def_
      // ids that follow instead.
      this.AddPropertyFactory(new Elrevia.Together.OpenAPI3.Inspector.
                              Basics.PropertyFactory("$property.statechart.event_args",
                                                     "$event_arguments",
                                                     "$property.category.general",
                                                     resources.GetString("Property.Statechart.EArg.DisplayName"),
                                                     resources.GetString("Property.Statechart.EArg.Description")));

      this.AddPropertyFactory(new Elrevia.Together.OpenAPI3.Inspector.
                              Basics.PropertyFactory("$property.statechart.event_name",
                                                     "$event_name",
                                                     "$property.category.general",
                                                     resources.GetString("Property.Statechart.EName.DisplayName"),
                                                     resources.GetString("Property.Statechart.EName.Description")));

      // The deferred-event arguments id edits the same "$event_arguments" attribute as the
      // Transition one. The Internal Transition list also names this id, so both kinds show it
      // under the same label. DeferredEventViewmap and InternalTransitionViewmap read that
      // attribute when building their labels.
      this.AddPropertyFactory(new Elrevia.Together.OpenAPI3.Inspector.
                              Basics.PropertyFactory("$property.statechart.def_event_args",
                                                     "$event_arguments",
                                                     "$property.category.general",
                                                     resources.GetString("Property.Statechart.EArg.DisplayName"),
                                                     resources.GetString("Property.Statechart.EArg.Description")));

      // The deferred event name is stored in the general "$name" attribute, not "$event_name". It
      // is the value DeferredEventViewmap puts first in its "name(args)[condition]/defer" label.
      this.AddPropertyFactory(new Elrevia.Together.OpenAPI3.Inspector.
                              Basics.PropertyFactory("$property.statechart.def_event_name",
                                                     "$name",
                                                     "$property.category.general",
                                                     resources.GetString("Property.Statechart.EName.DisplayName"),
                                                     resources.GetString("Property.Statechart.EName.Description")));

      // The guard condition edits "$guard_condition", which InternalTransitionViewmap wraps in
      // square brackets. The itran_ copy that follows gives Internal Transition its own id for the
      // same attribute.
      this.AddPropertyFactory(new Elrevia.Together.OpenAPI3.Inspector.
                              Basics.PropertyFactory("$property.statechart.guard_condition",
                                                     "$guard_condition",
                                                     "$property.category.general",
                                                     resources.GetString("Property.Statechart.Guard.DisplayName"),
                                                     resources.GetString("Property.Statechart.Guard.Description")));
      this.AddPropertyFactory(new Elrevia.Together.OpenAPI3.Inspector.
                              Basics.PropertyFactory("$property.statechart.itran_guard_condition",
                                                     "$guard_condition",
                                                     "$property.category.general",
                                                     resources.GetString("Property.Statechart.Guard.DisplayName"),
                                                     resources.GetString("Property.Statechart.Guard.Description")));

      // The send clause, stored in "$send_clause", is what InternalTransitionViewmap appends after
      // a caret.
      this.AddPropertyFactory(new Elrevia.Together.OpenAPI3.Inspector.
                              Basics.PropertyFactory("$property.statechart.send_clause",
                                                     "$send_clause",
                                                     "$property.category.general",
                                                     resources.GetString("Property.Statechart.SendClause.DisplayName"),
                                                     resources.GetString("Property.Statechart.SendClause.Description")));

      this.AddPropertyFactory(new Elrevia.Together.OpenAPI3.Inspector.
                              Basics.PropertyFactory("$property.statechart.itran_send_clause",
                                                     "$send_clause",
                                                     "$property.category.general",
                                                     resources.GetString("Property.Statechart.SendClause.DisplayName"),
                                                     resources.GetString("Property.Statechart.SendClause.Description")));

      // The target class uses the class chooser editor and is listed only for the State Diagram
      // itself, not for any node.
      this.AddPropertyFactory(new Elrevia.Together.OpenAPI3.Inspector.
                              Basics.PropertyFactory("$property.statechart.target_class",
                                                     "$target_class",
                                                     "$editor.class.chooser",
                                                     "$property.category.general",
                                                     resources.GetString("Property.Statechart.TargetClass.DisplayName"),
                                                     resources.GetString("Property.Statechart.TargetClass.Description")));
      // The "$condition" attribute is the deferred event's guard, which DeferredEventViewmap shows
      // in square brackets before "/defer".
      this.AddPropertyFactory(new Elrevia.Together.OpenAPI3.Inspector.
                              Basics.PropertyFactory("$property.statechart.condition",
                                                     "$condition",
                                                     "$property.category.general",
                                                     resources.GetString("Property.Statechart.Condition.DisplayName"),
                                                     resources.GetString("Property.Statechart.Condition.Description")));
    }

    private void LocalDefaultPropertyIdsLoad()
    {
      // Each array names the ids an element kind shows. The "$property.common" ids are not
      // registered by this class; they are referred to only by string.
      string[] coreProperties = { "$property.common.name", 
                                    "$property.common.foregroundcolor",
                                    "$property.common.backgroundcolor",
                                    "$property.common.stereotype" };

      // Start State and End State share the same four ids. The arrays for History and
      // Synchronization Bar repeat those four and add one id each, and State adds the explanation
      // id.
      this.AddPropertyInfo(coreProperties, "Start State");
      this.AddPropertyInfo(coreProperties, "End State");

      string[] stateCorePr = { "$property.common.name",
                                    "$property.common.foregroundcolor",
                                    "$property.common.backgroundcolor",
                                    "$property.common.stereotype",
                                    "$property.common.explanation" };

      // Only State lists the explanation id. Its "$explanation" attribute is what StateShape shows
      // in its explanation compartment when it is non-empty.
      this.AddPropertyInfo(stateCorePr, "State");

      string[] st_History = { "$property.common.name",
                                "$property.common.foregroundcolor",
                                "$property.common.backgroundcolor",
                                "$property.common.stereotype",
                                "$property.statechart.deep"};

      // History adds the deep flag whose boolean editor was registered above.
      this.AddPropertyInfo(st_History, "History");

      string[] syncBarProperty = { "$property.common.name",
                                    "$property.common.foregroundcolor",
                                    "$property.common.backgroundcolor",
                                    "$property.common.stereotype",
                                    "$property.statechart.synchroniztionCondition"};

      this.AddPropertyInfo(syncBarProperty, "Synchronization Bar");

      // Transition gets the plain, non-itran ids plus common link ids such as client and supplier,
      // and unlike the node kinds it lists no color ids.
      string[] transitionProperty = { "$property.common.name", 
                                          "$property.common.client",
                                          "$property.common.supplier",
                                          "$property.common.constraint",
                                          "$property.common.receive_time",
                                          "$property.common.send_time", 
                                          "$property.common.stereotype",
                                          "$property.statechart.action_expression",
                                          "$property.statechart.event_args",
                                          "$property.statechart.event_name",
                                          "$property.statechart.guard_condition",
                                          "$property.statechart.send_clause"};

      this.AddPropertyInfo(transitionProperty, "Transition");

      // Deferred Event has no "$property.common.name" entry; its name is edited through
      // def_event_name, which maps to "$name".
      string[] defetProp = {"$property.common.stereotype",
                                 "$property.statechart.def_event_args",
                                 "$property.statechart.def_event_name",
                                 "$property.statechart.condition"
                               };
      this.AddPropertyInfo(defetProp, "Deferred Event");

      // Internal Transition uses the itran_ ids for action, guard and send clause. For arguments
      // it takes the def_ id, which edits the same "$event_arguments" attribute. It has no event
      // name id, so its "$name" is edited through the common name id.
      string[] inTrProperty = {"$property.common.name",
                                 "$property.common.stereotype",
                                 "$property.statechart.itran_action_expression",
                                 "$property.statechart.itran_guard_condition",
                                 "$property.statechart.itran_send_clause",
                                 "$property.statechart.def_event_args"};
      this.AddPropertyInfo(inTrProperty, "Internal Transition");

      //Diagram StateDiagram properties 
      this.AddPropertyInfo(new String[] { "$property.common.alias",
                                            "$property.common.name",
                                            "$property.common.diagram_type",
                                            "$property.common.diagram_stereotype",
                                            "$property.statechart.target_class" }, "State Diagram");


    }
  }
}
