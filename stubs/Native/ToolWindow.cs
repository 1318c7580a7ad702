// Stands in for a Visual Studio tool window: the frame the shell creates for the package's
// MessagePaneWindow (IVsUIShell::CreateToolWindow) and the EnvDTE.Window automation object that
// wraps it. Outside the IDE the frame is a plain form hosting the child control; the members the
// package's callers use (Caption, Visible, Activate, Close) act on it, the others are not
// offered by this frame.

using System;
using System.Windows.Forms;
using EnvDTE;

internal unsafe partial class Module {
  public static Window UIShellCreateToolWindow(string caption, Guid id, Control child) {
    return new ToolWindow(caption, id, child);
  }
}

internal class ToolWindow : Window {
  private readonly Form m_Frame;
  private readonly Guid m_Id;

  public ToolWindow(string caption, Guid id, Control child) {
    m_Id = id;
    m_Frame = new Form();
    m_Frame.Text = caption;
    m_Frame.ShowInTaskbar = false;
    child.Dock = DockStyle.Fill;
    m_Frame.Controls.Add(child);
    // Closing the frame hides it, as the shell does with tool windows.
    m_Frame.FormClosing += delegate(object s, FormClosingEventArgs e) {
      if (e.CloseReason == CloseReason.UserClosing) { e.Cancel = true; m_Frame.Hide(); }
    };
  }

  public string Caption { get { return m_Frame.Text; } set { m_Frame.Text = value; } }
  public bool Visible { get { return m_Frame.Visible; } set { m_Frame.Visible = value; } }
  public void Activate() { m_Frame.Show(); m_Frame.Activate(); }
  public void Close(vsSaveChanges SaveChanges = vsSaveChanges.vsSaveChangesNo) { m_Frame.Hide(); }
  public string ObjectKind { get { return m_Id.ToString("B"); } }
  public object Object { get { return m_Frame.Controls.Count > 0 ? m_Frame.Controls[0] : null; } }
  public IntPtr HWnd { get { return m_Frame.Handle; } }
  public int Left { get { return m_Frame.Left; } set { m_Frame.Left = value; } }
  public int Top { get { return m_Frame.Top; } set { m_Frame.Top = value; } }
  public int Width { get { return m_Frame.Width; } set { m_Frame.Width = value; } }
  public int Height { get { return m_Frame.Height; } set { m_Frame.Height = value; } }
  public void SetFocus() { m_Frame.Focus(); }

  public Windows Collection { get { throw new NotSupportedException(); } }
  public vsWindowState WindowState { get { return vsWindowState.vsWindowStateNormal; } set { } }
  public void SetKind(vsWindowType eKind) { throw new NotSupportedException(); }
  public LinkedWindows LinkedWindows { get { throw new NotSupportedException(); } }
  public Window LinkedWindowFrame { get { return this; } }
  public void Detach() { }
  public void Attach(IntPtr lWindowHandle) { throw new NotSupportedException(); }
  public bool IsFloating { get { return true; } set { } }
  public bool AutoHides { get { return false; } set { } }
  public void SetTabPicture(object Picture) { }
  public void SetSelectionContainer(ref object[] Objects) { }
  public void SetTitleBarPicture(object Picture) { }
  public DTE DTE { get { throw new NotSupportedException(); } }
  public vsWindowType Type { get { return vsWindowType.vsWindowTypeToolWindow; } }
  public string Kind { get { return "Tool"; } }
  public EnvDTE.Document Document { get { return null; } }
  public ProjectItem ProjectItem { get { return null; } }
  public Project Project { get { return null; } }
  public object Selection { get { return null; } }
  public bool Linkable { get { return false; } set { } }
  public ContextAttributes ContextAttributes { get { throw new NotSupportedException(); } }
  public object get_DocumentData(string bstrWhichData = "") { return null; }
  public object Parent { get { return null; } }
}
