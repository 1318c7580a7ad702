namespace Elrevia.Together.DiagramInteraction.Util
{
  /// <summary>
  /// Container of prefixes for names of properties from
  /// previous versions.
  /// </summary>
  public struct OldRefPropertiesPrefix
  {
     /// <summary>
     /// "Seq_" differs from the current "seq_" only by case, so telling them apart needs
     /// case-sensitive comparison.
     /// </summary>
     public const string SEQ_PROP_PREFIX = "Seq_";
     public const string COLLAB_PROP_PREFIX = "Collab_";
  }
}
