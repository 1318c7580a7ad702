/*
 * Holds string keys for the texts of the statechart toolbox buttons, one per element or link that
 * the toolbox can create.
 */
namespace Elrevia.Together.DiagramStateChart.Actions
{
  /// <summary>
  /// <p><code>StateChartDiagramToolboxText</code> contains the
  /// declarations of texts for toolbox buttons.</p>
  /// </summary>
  public struct StateChartDiagramToolboxText
  {
    public const string CREATE_STATE = "tb_text_create_state";
    public const string CREATE_START = "tb_text_create_start";
    public const string CREATE_END = "tb_text_create_end";
    public const string CREATE_HISTORY = "tb_text_create_history";
    public const string CREATE_HFORK = "tb_text_create_hfork";
    public const string CREATE_VFORK = "tb_text_create_vfork";
    /// <summary>
    /// The transition link has a text key here, but internal transitions and deferred events do
    /// not.
    /// </summary>
    public const string CREATE_TRANSITION_LINK = "tb_text_create_transition_link";
  }
}
