using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Elrevia.Stubs.Host;
using Elrevia.Together.OpenAPI3.Config;
using Elrevia.Together.OpenAPI3.IDECore.MessagePane;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.QAui;
using Elrevia.Together.QAui.AuditView;
using Elrevia.Together.QAui.QADialog;
using Xunit;

namespace Elrevia.Together.Tests.QAui
{
	/// <summary>
	/// The QA user interface as a user drives it, started behind the licence check (the actions'
	/// CanApply refuses here): the rule dialog on a project of C# files, the results pane, the saved
	/// report and its reload.
	/// </summary>
	public class QAuiTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "qaui-" + Guid.NewGuid().ToString("N"));
		private readonly Entity m_project;

		public QAuiTests()
		{
			Directory.CreateDirectory(m_folder);
			File.WriteAllText(Path.Combine(m_folder, "Calc.cs"), "namespace Demo\n{\n    public class Calc\n    {\n        public int Ratio()\n        {\n            int x = 0;\n            return 10 / x;\n        }\n    }\n}\n");
			HostSession.Start();
			if (MessagePaneManager.Instance == null)
				new Elrevia.Together.IDECoreImpl.MessagePane.MessagePaneManagerImpl(new global::MessagePaneProvider());
			PluginConfigAccess.getInstance().SetValue("user.home", m_folder);
			m_project = HostSession.OpenProject(m_folder);
		}

		public void Dispose()
		{
			string home = Elrevia.Together.QAui.Gate.FolderGate.GetInstance().GetQAUserApplicationHome();
			try { Directory.Delete(home, true); } catch (IOException) { }
			HostSession.CloseProject();
			Directory.Delete(m_folder, true);
		}

		// the dialog as the audit action opens it, with only the named rule chosen, closed with Start
		private PerformQA RunDialog(string ruleId)
		{
			using (AuditsDialog dialog = new AuditsDialog(null, new ArrayList { m_project }, true))
			{
				dialog.Show();
				TreeView tree = (TreeView)dialog.Controls.Find("pluginTree", true)[0];
				foreach (TreeNode folder in tree.Nodes)
				{
					folder.Checked = false;
					foreach (TreeNode rule in folder.Nodes)
						rule.Checked = ((Elrevia.Together.QAui.Core.Registry.AuditItem)rule.Tag).Id == ruleId;
				}
				((Button)dialog.Controls.Find("btn_Start", true)[0]).PerformClick();
				dialog.DialogResult = DialogResult.OK;
				dialog.Close();
				return dialog.Runner;
			}
		}

		private static AuditViewTable LastPane()
		{
			IMessagePaneType type = QAManagerAccess.Manager.AuditType;
			AuditTable pane = (AuditTable)MessagePaneManager.Instance.GetPane(type, MessagePaneManager.Instance.GetSize(type) - 1);
			return (AuditViewTable)pane.Content;
		}

		private static string[] Row(ListViewItem item)
		{
			return item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray();
		}

		[Fact]
		public void DialogRunsChosenRuleAndPaneListsViolationWithFileAndLine()
		{
			PerformQA run = RunDialog("DBZ");
			QAManagerAccess.Manager.RunQA(run);

			string[] row = Row(Assert.Single(LastPane().List.Items.Cast<ListViewItem>()));
			Assert.Equal("DBZ", row[0]);
			Assert.Contains("Calc.cs", row[4]);
			Assert.Equal("8", row[5]);
		}

		[Fact]
		public void SavedReportReloadsIntoNewPane()
		{
			QAManagerAccess.Manager.RunQA(RunDialog("DBZ"));
			AuditViewTable table = LastPane();
			table.OnSave();
			string report = table.ReportFile.Replace('\\', '/');
			Assert.True(File.Exists(report));

			AuditLoadModel load = new AuditLoadModel(new Elrevia.Together.QAui.Core.Registry.AuditsRegistry(true).LoadVelbero(), null, null, new ArrayList { m_project }, null, "csharp", null);
			QAManagerAccess.Manager.LoadQA(new PerformQA(load, report, true));

			Assert.NotSame(table, LastPane());
			string[] row = Row(Assert.Single(LastPane().List.Items.Cast<ListViewItem>()));
			Assert.Equal("DBZ", row[0]);
			Assert.Equal("8", row[5]);
		}

		[Fact]
		public void RefreshRerunsIntoSamePane()
		{
			QAManagerAccess.Manager.RunQA(RunDialog("DBZ"));
			AuditViewTable table = LastPane();
			File.WriteAllText(Path.Combine(m_folder, "Calc.cs"), "namespace Demo\n{\n    public class Calc\n    {\n    }\n}\n");
			com.tormera.openapi.sci.SciModelAccess.openFolder(m_folder);

			table.OnRefresh();

			Assert.Same(table, LastPane());
			Assert.Empty(table.List.Items);
		}
	}
}
