/*
 * Button that keeps the action it was created with, for later retrieval through GetCommand.
 */
using System.Windows.Forms;
using Elrevia.Together.InternalAPI.UI;

internal class CommandButton: System.Windows.Forms.Button
{
	private IExecutableAction m_Cmd;
	public CommandButton(IExecutableAction Cmd)
	{
		m_Cmd=Cmd;
	}
	public IExecutableAction GetCommand() { return m_Cmd; }
}
