using System.Windows.Forms;
using Elrevia.Together.InternalAPI.UI;

// tool bar button that is bound to a CMD object
internal class CommandToolBarButton : System.Windows.Forms.ToolBarButton
{
	// binding to cmd
	private IExecutableAction m_Cmd;
	/// <summary>
	/// The command may be null at creation and set later through SetCommand.
	/// </summary>
	public CommandToolBarButton(IExecutableAction Cmd)
	{
		m_Cmd=Cmd;
	}
	public IExecutableAction GetCommand() { return m_Cmd; }
	public void SetCommand(IExecutableAction command) { m_Cmd=command; }
}
