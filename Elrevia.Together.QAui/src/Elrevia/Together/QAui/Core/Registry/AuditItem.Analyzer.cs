namespace Elrevia.Together.QAui.Core.Registry
{
  internal partial class AuditItem
  {
    /// <summary>
    /// The type of an item that stands for one analyzer (a shortcut to its descriptor).
    /// </summary>
    internal const AuditItemType QA_ANALYZER = AuditItemType.Shortcut;
  }
}
