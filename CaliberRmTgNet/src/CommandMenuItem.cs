using System;
using System.Windows.Forms;
using Elrevia.Together.InternalAPI.UI;

// menu item that is bound to a CMD object
internal class CommandMenuItem : VsStyleMenuItem
{
	// binding to cmd
	private IExecutableAction m_Cmd;
	/// <summary>
	/// The shared click handler receives this item as sender and calls Execute.
	/// </summary>
	public CommandMenuItem(IExecutableAction Cmd, EventHandler ClickHandler): base(Cmd.Name)
	{
		m_Cmd=Cmd;
		base.Click += ClickHandler;
	}

	public void Execute(CommandContext context)
	{
		m_Cmd.Execute( context );
	}
}
