using System.Windows.Forms;

/// <summary>
/// Wrapper object to change the cursor to a wait cursor (hourglass).
/// Once RestoreReadyStatus is called, the cursor is reset.
/// </summary>
/// <example>
/// {
///   WaitCursorScope scope = new WaitCursorScope(StatusBarTextBefore);
///	
///   ... code to be executed with an updated cursor ...
///
///   scope.RestoreReadyStatus();
/// }
/// </example>
internal class WaitCursorScope
{
	private Cursor cursorBeforeWait;

	/// <summary>
	/// used to construct a WaitCursorScope.
	/// Cursor will change to a hourglass (wait cursor) and set a text in the satus line.
	/// </summary>
	/// <param name="StatusBarTextBefore">text message in the status bar</param>
	public WaitCursorScope(string StatusBarTextBefore)
	{
		// The previous cursor is kept so RestoreReadyStatus can put it back instead of forcing the
		// default arrow.
		this.cursorBeforeWait = Cursor.Current;
		Cursor.Current = Cursors.WaitCursor;
		DteService.Instance().SetStatusBarText(StatusBarTextBefore);
	}

	/// <summary>
	/// reset the cursor and set a ready text in the status line
	/// </summary>
	public void RestoreReadyStatus()
	{
		// The status text is always reset to the ready text, not to whatever was shown before the
		// scope began.
		DteService.Instance().SetStatusBarText(StringResources.Instance().GetString("status_bar_ready"));
		Cursor.Current = this.cursorBeforeWait;
	}
}
