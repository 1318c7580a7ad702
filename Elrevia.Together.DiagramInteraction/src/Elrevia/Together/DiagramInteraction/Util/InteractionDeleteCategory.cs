namespace Elrevia.Together.DiagramInteraction.Util
{
  /// <summary>
  /// Kinds of possible deleting to seqDiagram
  /// </summary>
  public struct InteractionDeleteCategory
  {

    /// <summary>
    /// Each value is a distinct power of two, so categories can be combined with OR; a new one
    /// would take 32.
    /// </summary>
    public const int NO_FOLLOWERS = 1;
    public const int NO_PREDECESSOR = 2;
    public const int NO_COLLABORATION = 4;
    public const int NO_MESSAGES = 8;
    public const int NO_BREAK_BRANCH = 16;

  }
}
