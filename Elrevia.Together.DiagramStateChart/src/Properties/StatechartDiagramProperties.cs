namespace Elrevia.Together.DiagramStateChart.Properties
{
	/// <summary>
	/// <p><code>StatechartDiagramProperties</code> is the defined distinct
	/// names of properties.</p>
	/// </summary>
public struct StatechartDiagramProperties
{
  /// <summary>
  /// <p><code>SYNCH_CONDITION</code> is the property name of the
  /// SyncBar constraint.</p>
  /// </summary>
  public const string SYNCH_CONDITION = "$property.statechart.synchroniztionCondition";
  /// <summary>
  /// <p><code>DEEP</code> is the property name of the History's
  /// deep property.</p>
  /// </summary>
	public const string DEEP = "$property.statechart.deep";

  /// <summary>
  /// <p><code>ACTION_EXPRESSION</code> is the name of the action expression property.</p>
  /// </summary>
	  public const string ACTION_EXPRESSION = "$property.statechart.action_expression";

  /// <summary>
  /// <p><code>EVENT_ARGS</code> is the name of the event
  /// args property.</p>
  /// </summary>
  public const string EVENT_ARGS = "$property.statechart.event_args";

  /// <summary>
  /// <p><code>EVENT_NAME</code> is the name of the event name property.</p>
  /// </summary>
  public const string EVENT_NAME = "$property.statechart.event_name";

  /// <summary>
  /// <p><code>GUARD_CONDITION</code> is the name of the guard condition
  /// expression.</p>
  /// </summary>
  public const string GUARD_CONDITION = "$property.statechart.guard_condition";

  /// <summary>
  /// <p><code>SEND_CLAUSE</code> is the name of the send clause property.</p>
  /// </summary>
  public const string SEND_CLAUSE = "$property.statechart.send_clause";

  /// <summary>
  /// <p><code>TARGET_CLASS</code> is the name of the target class property.</p>
  /// </summary>
  public const string TARGET_CLASS = "$property.statechart.target_class";

  /// <summary>
  /// <p><code>CONDITION</code> is the name of the condition property.</p>
  /// </summary>
  public const string CONDITION = "$property.statechart.condition";

  /// <summary>
  /// <p><code>DEF_EVENT_ARGS</code> is the name of the deferred event args property.</p>
  /// </summary>
  public const string DEF_EVENT_ARGS = "$property.statechart.def_event_args";

  /// <summary>
  /// <p><code>DEF_EVENT_NAME</code> is the name of the deferred event name property.</p>
  /// </summary>
  public const string DEF_EVENT_NAME = "$property.statechart.def_event_name";

  /// <summary>
  /// <p><code>ITRAN_ACTION_EXPRESSION</code> is the name of the internal transition action
  /// expression property.</p>
  /// </summary>
  public const string ITRAN_ACTION_EXPRESSION = "$property.statechart.itran_action_expression";

  /// <summary>
  /// <p><code>ITRAN_GUARD_CONDITION</code> is the name of the internal transition guard condition
  /// expression.</p>
  /// </summary>
  public const string ITRAN_GUARD_CONDITION = "$property.statechart.itran_guard_condition";

  /// <summary>
  /// <p><code>ITRAN_SEND_CLAUSE</code> is the name of the internal transition send clause property.</p>
  /// </summary>
  public const string ITRAN_SEND_CLAUSE = "$property.statechart.itran_send_clause";
}
}
