using System;
using System.IO;
using System.Windows.Forms;
using CaliberRmTgNet;
using Elrevia.Stubs.Host;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.ModelView;
using Starbase.CaliberRM.Interop;
using Xunit;

namespace Elrevia.Together.Tests.Caliber
{
	/// <summary>A requirement named with '#', '/' and '?', which its link to an element escapes, reads as named in the element's report; logged in behind the licence check as CaliberTests is.</summary>
	[Collection("Start")]
	public class RequirementNameTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "caliber-" + Guid.NewGuid().ToString("N"));
		private readonly string m_directory = Directory.GetCurrentDirectory();

		public void Dispose()
		{
			CaliberClient.GetInstance().Disconnect();
			HostSession.CloseProject();
			Directory.SetCurrentDirectory(m_directory);
			Directory.Delete(m_folder, true);
		}

		private static TreeNode Find(TreeNodeCollection nodes, string text)
		{
			foreach (TreeNode node in nodes)
			{
				TreeNode found = node.Text.StartsWith(text) ? node : Find(node.Nodes, text);
				if (found != null)
					return found;
			}
			return null;
		}

		private static void Run(CommandBase command, RequirementPane pane, TreeView view, string node)
		{
			view.SelectedNode = Find(view.Nodes, node);
			new CommandMenuItem(command, null).Execute(new PaneContext(pane));
		}

		private static void Select(RequirementPane pane, Entity element)
		{
			((IModelTree)ModelViewAccess.GetInstance().ModelViewTree).Selection.SetSelection(element.getUniqueName().getID());
			pane.GetSelectedElemsTree().Refresh(true);
		}

		[Fact]
		public void ReportShowsTheRequirementNameUnescaped()
		{
			Directory.CreateDirectory(m_folder);
			HostSession.Start();
			Entity project = HostSession.OpenProject(m_folder);
			DteService.Instance().Dte(HostSession.Dte.View);
			CaliberServerFactoryClass.DataFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/CaliberRM/sample.xml");
			Config.GetInstance().SetProperty("LastProjectName", "Shop");
			Config.GetInstance().SetProperty("LastBaselineName", "Current Baseline");
			Config.GetInstance().SetProperty("InstallDir", AppDomain.CurrentDomain.BaseDirectory);
			FilterRegistry.GetInstance().DisableAllFilters();
			CaliberRmTgNet.Control control = CaliberControlAccess.Instance.Control = new CaliberRmTgNet.Control();
			control.LoginPane.Controls.Find("ServerNameEdt", true)[0].Text = "localhost";
			control.LoginPane.Controls.Find("UserNameEdt", true)[0].Text = "alice";
			control.LoginPane.Controls.Find("PasswordEdt", true)[0].Text = "secret";
			new LoginCommand("", control).Execute(new PaneContext());
			RequirementPane pane = control.RequirementsPane;

			Entity useCase = ModelAccess.getInstance().CreateEntity(project, "Use Case", "Refund? now #1 / all");
			useCase.setPropertyValue("$metaclass", "Use Case");
			Select(pane, useCase);
			Run(new CreateReqOnServerCommand("", pane), pane, pane.CreateTraceCommand(), "Use Case Requirements");
			Entity voucher = ModelAccess.getInstance().CreateEntity(project, "Class", "Voucher");
			voucher.setPropertyValue("$metaclass", "Class");
			Select(pane, voucher);
			Run(new LinkElementsToRequirementCommand("", pane), pane, pane.CreateTraceCommand(), "Refund? now #1 / all - UC");

			string output = Path.Combine(m_folder, "report");
			Directory.CreateDirectory(output);
			Timer ok = new Timer { Interval = 100 };
			ok.Tick += delegate
			{
				foreach (Form dialog in Application.OpenForms)
					if (dialog is GenReportDialog)
					{
						ok.Stop();
						dialog.Controls.Find("outputDirTextBox", true)[0].Text = output;
						((CheckBox)dialog.Controls.Find("launcherCheckBox", true)[0]).Checked = false;
						((Button)dialog.Controls.Find("okButon", true)[0]).PerformClick();
						return;
					}
			};
			ok.Start();
			Run(new GenerateReportCommand("", pane), pane, pane.GetSelectedElemsTree(), "Voucher");
			Assert.Contains("Requirements: Refund? now #1 / all (Shop #", File.ReadAllText(Path.Combine(output, "Voucher.html")));
		}
	}
}
