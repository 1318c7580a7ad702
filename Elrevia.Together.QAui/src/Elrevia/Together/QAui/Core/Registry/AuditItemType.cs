namespace Elrevia.Together.QAui.Core.Registry
{
	/// <summary>
	/// The type of a regstry item.
	/// </summary>
	public enum AuditItemType{
		/// <summary>
		/// Denotes a shortcut to another audit inspector.
		/// </summary>
	    Shortcut,
		/// <summary>
		/// Denotes a registry folder.
		/// </summary>
		Folder
	}
}
