using System;
using System.Windows.Forms;
using EnvDTE;

internal partial class MessagePaneProvider
{
    /// <summary>
    /// Returns the IDE tool window holding the message panes of one type, creating it with the
    /// child control on first request.
    /// </summary>
    public Window CreateMessagePanesContainer(String Name, Guid Id, Control ChildControl)
    {
        Window Container = m_MessagePanes[Id] as Window;

        if (null == Container)
        {
            Container = IdeNative.CreateToolWindow(Name, Id, ChildControl);
            m_MessagePanes[Id] = Container;
        }
        return Container;
    }
}
