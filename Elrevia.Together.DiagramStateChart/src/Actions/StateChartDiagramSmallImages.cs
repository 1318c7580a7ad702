namespace Elrevia.Together.DiagramStateChart.Actions
{
  /// <summary>
  /// <p><code>StateChartDiagramSmallImages</code> contains the declarations
  /// of all small sized icons of actions.</p>
  /// </summary>
  public struct StateChartDiagramSmallImages
  {
     // -- small and large actions
    public const string CREATE_STATE = "tb_state16";
    /// <summary>
    /// These values must match the small-bitmap resource names registered in DiagramModule.Startup,
    /// so renaming either side breaks the icon lookup.
    /// </summary>
    public const string CREATE_START = "tb_start16";
    public const string CREATE_END = "tb_end16";
    public const string CREATE_HISTORY = "tb_history16";
    public const string CREATE_HFORK = "tb_hfork16";
    public const string CREATE_VFORK = "tb_vfork16";
    public const string CREATE_INTERNAL_TRANSITION = "tb_internal16";
    public const string CREATE_DEFERRED_EVENT = "tb_deferred16";
    /// <summary>
    /// The diagram icon has no "tb_" prefix, matching its registered small resource.
    /// </summary>
    public const string CREATE_STATECHART_DIAGRAM = "statechart_diagram16";
    // -- toolbox buttons
    public const string CREATE_TRANSITION_LINK = "tb_transition_link16";
  }
}
