using System.Collections.Specialized;
using System.Windows.Forms;
using Elrevia.Together.OpenAPI3.IDECore;
using Elrevia.Together.OpenAPI3.IDECore.Project;

/// <summary>
/// Lists the projects of the solution with a check for those that have model support.
/// </summary>
internal class ModelSupportDialog : Form
{
	private CheckedListBox m_projects = new CheckedListBox();

	public ModelSupportDialog()
	{
		Text = Elrevia.Together.OpenAPI3.Resources.ResourcesAccess.ResManager.CallerResourceProvider().GetString("model_support_dialog_title");
		m_projects.Dock = DockStyle.Fill;
		m_projects.CheckOnClick = true;
		IdeProjectManager manager = IdeCoreAccess.ProjectManager;
		for (int i = 0; i < manager.IdeGroup.ProjectCount; i++)
		{
			IIdeProject project = manager.IdeGroup[i];
			m_projects.Items.Add(project.Name, manager.SupportedGroup.GetProject(project.FileName) != null);
		}

		Button ok = new Button();
		ok.Text = "OK";
		ok.DialogResult = DialogResult.OK;
		ok.Dock = DockStyle.Bottom;
		Button cancel = new Button();
		cancel.Text = "Cancel";
		cancel.DialogResult = DialogResult.Cancel;
		cancel.Dock = DockStyle.Bottom;
		Controls.Add(m_projects);
		Controls.Add(ok);
		Controls.Add(cancel);
		AcceptButton = ok;
		CancelButton = cancel;
	}

	/// <summary>
	/// The projects shown, by name, that the user left checked.
	/// </summary>
	public CheckedListBox Projects
	{
		get { return m_projects; }
	}

	/// <summary>
	/// The names of the checked projects.
	/// </summary>
	public StringCollection getProjectStates()
	{
		StringCollection states = new StringCollection();
		foreach (object name in m_projects.CheckedItems)
			states.Add((string)name);
		return states;
	}
}
