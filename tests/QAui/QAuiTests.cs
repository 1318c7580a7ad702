using System;
using System.Collections;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Elrevia.Stubs.Host;
using Elrevia.Together.InternalAPI.QA;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Config;
using Elrevia.Together.OpenAPI3.IDECore.MessagePane;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.QAui;
using Elrevia.Together.QAui.AuditView;
using Elrevia.Together.QAui.Chart.ui;
using Elrevia.Together.QAui.MetricView;
using Elrevia.Together.QAui.QADialog;
using Xunit;

namespace Elrevia.Together.Tests.QAui
{
	/// <summary>
	/// The QA user interface as a user drives it, started behind the licence check (the actions'
	/// CanApply refuses here): the rule dialog on a project of C# files, the results pane, the saved
	/// report and its reload, the metrics dialog. The user's QA folder is the project folder.
	/// </summary>
	public class QAuiTests : IDisposable
	{
		private const string Fixed = "namespace Demo\n{\n    public class Calc\n    {\n    }\n}\n";
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "qaui-" + Guid.NewGuid().ToString("N"));
		private readonly string m_home = PluginConfigAccess.getInstance().GetValue("user.home");
		private Entity m_project;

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
			HostSession.CloseProject();
			PluginConfigAccess.getInstance().SetValue("user.home", m_home);
			Directory.Delete(m_folder, true);
		}

		// the dialog as the audit action opens it, with only the named rule chosen, closed with Start
		private PerformQA RunDialog(string ruleId, Action<TreeView> look)
		{
			using (AuditsDialog dialog = new AuditsDialog(null, new ArrayList { m_project }, true))
			{
				dialog.Show();
				TreeView tree = (TreeView)dialog.Controls.Find("pluginTree", true)[0];
				look(tree);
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

		private static string[][] Rows(AuditViewTable table)
		{
			ListView list = (ListView)table.Controls.Find("list", true)[0];
			return list.Items.Cast<ListViewItem>().Select(i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray()).ToArray();
		}

		private void RunDivisionByZero()
		{
			QAManagerAccess.Manager.RunQA(RunDialog("DBZ", tree => { }));
		}

		// a kiviat chart file as the metrics pane writes it, opened as the IDE opens a chart document
		// and shown in a window 300 by 240
		private KiviatChart ShowKiviat(Form window, string nodes)
		{
			string file = Path.Combine(m_folder, "chart.mtskiviat");
			File.WriteAllText(file, "<?xml version=\"1.0\" encoding=\"UTF-8\"?><root><Chart type=\"kiviat\" name=\"Calc\" fullName=\"Demo.Calc\"/>" + nodes + "</root>");
			ChartDocument document = (ChartDocument)((IQADocumentManager)Elrevia.Together.OpenAPI3.ServiceProvider.ServiceProvider.Instance.GetService(typeof(IQADocumentManager))).getDocument(file);
			document.Open();
			KiviatChart chart = (KiviatChart)document.GetControl();
			window.ClientSize = new System.Drawing.Size(300, 240);
			window.Controls.Add(chart);
			window.Show();
			chart.Refresh();
			return chart;
		}

		[Fact]
		public void DialogListsRulesByNameAndPaneShowsViolationWithResourceFileAndLine()
		{
			string[] labels = null;
			QAManagerAccess.Manager.RunQA(RunDialog("DBZ", tree =>
				labels = tree.Nodes.Cast<TreeNode>().SelectMany(f => f.Nodes.Cast<TreeNode>().Concat(new[] { f })).Select(n => n.Text).ToArray()));

			Assert.Contains("Data flow", labels);
			Assert.Contains("Division by zero", labels);
			Assert.DoesNotContain(labels, l => l.StartsWith("%"));
			Assert.True(File.Exists(Path.Combine(m_folder, "QA", "current.adt")));
			string[] row = Assert.Single(Rows(LastPane()));
			Assert.Equal(new[] { "DBZ", "Division by zero", "Error", "Calc", Path.Combine(m_folder, "Calc.cs"), "8" }, row);
		}

		[Fact]
		public void SavedReportReloadsWithItsResources()
		{
			File.WriteAllText(Path.Combine(m_folder, "Share.cs"), "namespace Demo\n{\n    public class Share\n    {\n        public int Part(int a)\n        {\n            int zero = 0;\n            int part = a / zero;\n            return part;\n        }\n    }\n}\n");
			m_project = HostSession.OpenProject(m_folder);
			RunDivisionByZero();
			AuditViewTable table = LastPane();
			table.OnSave();
			Assert.True(File.Exists(Path.Combine(m_folder, "QA", "report.xml")));

			ActionsAccess.ActionRegistry.GetAction("$qa_load_audit").PostApply(HostSession.Context(m_project.getPropertyValue("$name")));

			Assert.NotSame(table, LastPane());
			Assert.Equal(new[] { "Calc", "Share" }, Rows(table).Select(r => r[3]).OrderBy(r => r));
			Assert.Equal(Rows(table), Rows(LastPane()));
		}

		[Fact]
		public void PaneNamesItsProjectAndClosesOnlyWhenTheProjectLosesModelSupport()
		{
			RunDivisionByZero();
			IMessagePaneType type = QAManagerAccess.Manager.AuditType;
			IMessagePane pane = MessagePaneManager.Instance.GetPane(type, MessagePaneManager.Instance.GetSize(type) - 1);
			string name = m_project.getPropertyValue("$name");

			// the model support dialog closed with OK, as its action hands the projects on
			Elrevia.Together.InternalAPI.IDEInterop.IdeClientService.Instance.UpdateProjectSupportState(new StringCollection { name });
			Assert.Equal(name, pane.Title);
			Assert.Same(pane, MessagePaneManager.Instance.GetPane(type, MessagePaneManager.Instance.GetSize(type) - 1));

			Elrevia.Together.InternalAPI.IDEInterop.IdeClientService.Instance.UpdateProjectSupportState(new StringCollection());
			Assert.Equal(0, MessagePaneManager.Instance.GetSize(type));
		}

		[Fact]
		public void DoubleClickOnARowOpensItsFileAtItsLine()
		{
			RunDivisionByZero();
			ListView list = (ListView)LastPane().Controls.Find("list", true)[0];
			list.Items[0].Selected = true;

			typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { EventArgs.Empty });

			EnvDTE.Document document = HostSession.Dte.ActiveDocument;
			Assert.Equal(Path.Combine(m_folder, "Calc.cs"), document.FullName);
			int caret = ((EnvDTE.TextSelection)document.Selection).TopPoint.AbsoluteCharOffset;
			Assert.Equal(8, File.ReadAllText(document.FullName).Substring(0, caret - 1).Split('\n').Length);
		}

		[Fact]
		public void RefreshAfterFixingTheFileDropsItsRow()
		{
			RunDivisionByZero();
			AuditViewTable table = LastPane();
			File.WriteAllText(Path.Combine(m_folder, "Calc.cs"), Fixed);

			table.OnRefresh();

			Assert.Same(table, LastPane());
			Assert.Empty(Rows(table));
		}

		[Fact]
		public void MetricsDialogOpensWithNoMetric()
		{
			using (AuditsDialog dialog = new AuditsDialog(null, new ArrayList { m_project }, false))
			{
				dialog.Show();

				Assert.Empty(((TreeView)dialog.Controls.Find("pluginTree", true)[0]).Nodes);
				Assert.False(((Button)dialog.Controls.Find("btn_Start", true)[0]).Enabled);
			}
		}

		[Fact]
		public void KiviatChartShowsAValueFarAboveItsOwnLimitInsideTheChart()
		{
			using (Form window = new Form())
			{
				KiviatChart chart = ShowKiviat(window, "<node name=\"LOC\" fullName=\"Lines Of Code\" value=\"300\" lower=\"0\" upper=\"1000\"/><node name=\"NOA\" fullName=\"Number Of Attributes\" value=\"1000\" lower=\"0\" upper=\"10\"/>");

				bool shown = false;
				for (int x = 0; x < chart.Width && !shown; x++)
					for (int y = 0; y < chart.Height && !shown; y++)
						shown = "NOA = 1000".Equals(chart.getToolTipText(new System.Drawing.Point(x, y)));
				Assert.True(shown);
			}
		}

		[Fact]
		public void KiviatChartNamesTheFirstAxisOnBothSidesOfIt()
		{
			using (Form window = new Form())
			{
				KiviatChart chart = ShowKiviat(window, "<node name=\"LOC\" fullName=\"Lines Of Code\" value=\"300\" lower=\"0\" upper=\"1000\"/><node name=\"NOA\" fullName=\"Number Of Attributes\" value=\"4\" lower=\"0\" upper=\"10\"/>");
				System.Drawing.Point centre = chart.myCenter;

				Assert.Equal("Lines Of Code", chart.getToolTipText(new System.Drawing.Point(centre.X - 60, centre.Y - 10)));
				Assert.Equal("Lines Of Code", chart.getToolTipText(new System.Drawing.Point(centre.X - 60, centre.Y + 10)));
			}
		}
	}
}
