using System.Windows.Forms;
using Elrevia.Together.InternalAPI.UI;

// menu item that is bound to a group object
internal class CommandGroupMenuItem : VsStyleMenuItem
{
	// binding to group
	private ISeparableItem m_CmdGroup;

	/// <summary>
	/// A menu entry titled by the group name; its child items are filled by the menu builder.
	/// </summary>
	public CommandGroupMenuItem(ISeparableItem CmdGroup)
		: base(CmdGroup.Name)
	{
		m_CmdGroup=CmdGroup;
	}
}
