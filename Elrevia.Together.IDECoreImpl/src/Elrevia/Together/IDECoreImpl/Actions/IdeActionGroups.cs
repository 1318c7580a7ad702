namespace Elrevia.Together.IDECoreImpl.Actions {
  /// <summary>
  /// Group keys telling where an action applies: text editor only, or editor and explorer.
  /// </summary>
  public struct IdeActionGroups {
    // start with dollar so that it's very specific string

    //set for text editor
    public const string IDE_TE = "$ide_te_group";

    //set for editor or explorer
    public const string IDE_GLOBAL = "$ide_global_group";
  }
}
