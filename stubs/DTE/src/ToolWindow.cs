// Stands in for the tool windows the IDE creates for add-ins (EnvDTE.Windows.CreateToolWindow): the
// control the ProgID names (a .NET class registered under its full name) is created and hosted in a
// plain form, hidden until the add-in shows it.
using System;
using System.Reflection;
using System.Windows.Forms;
using EnvDTE;

namespace Elrevia.Stubs.DTE
{
	public partial class Dte
	{
		/// <summary>Windows.CreateToolWindow: the new window, its control handed back in docObj.</summary>
		public Window CreateToolWindow(AddIn addIn, string progId, string caption, string guidPosition, ref object docObj)
		{
			Type type = null;
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
				type = type ?? assembly.GetType(progId);
			docObj = Activator.CreateInstance(type);
			return AutomationProxy.As<Window>(new DteToolWindow(caption, (Control)docObj));
		}
	}

	public class DteToolWindow
	{
		private readonly Form m_frame = new Form();

		internal DteToolWindow(string caption, Control control)
		{
			m_frame.Text = caption;
			m_frame.ShowInTaskbar = false;
			control.Dock = DockStyle.Fill;
			m_frame.Controls.Add(control);
			// Closing a tool window hides it, as the IDE does.
			m_frame.FormClosing += delegate(object s, FormClosingEventArgs e)
			{
				if (e.CloseReason == CloseReason.UserClosing) { e.Cancel = true; m_frame.Hide(); }
			};
		}

		public string Caption { get { return m_frame.Text; } set { m_frame.Text = value; } }
		public bool Visible { get { return m_frame.Visible; } set { m_frame.Visible = value; } }
		public object Object { get { return m_frame.Controls[0]; } }
	}
}
