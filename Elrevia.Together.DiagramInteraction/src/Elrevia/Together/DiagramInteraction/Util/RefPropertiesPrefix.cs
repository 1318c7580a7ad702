namespace Elrevia.Together.DiagramInteraction.Util
{
  /// <summary>
  /// Container of prefixes for name of properties belonging to
  /// this version.
  /// </summary>
  public struct RefPropertiesPrefix
  {
     /// <summary>
     /// Keep these distinct from OldRefPropertiesPrefix so current names are never taken for old
     /// ones.
     /// </summary>
     public const string SEQ_PROP_PREFIX = "seq_";
     public const string COLLAB_PROP_PREFIX = "col_";
  }
}
