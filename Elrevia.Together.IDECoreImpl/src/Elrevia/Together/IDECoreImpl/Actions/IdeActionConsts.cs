
namespace Elrevia.Together.IDECoreImpl.Actions {

  /// <summary>
  /// Action identifiers used as string keys for these IDE actions.
  /// </summary>
  public struct IdeActionConsts {
    // start with dollar so that it's very specific string
    public const string SYNC_MODEL_VIEW = "$synchronize_model_view";
    public const string MODEL_SUPPORT_DIALOG = "$model_support_dialog";
  }
}
