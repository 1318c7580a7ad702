using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Elrevia.Stubs.Host;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.DesignPatterns;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Xunit;

namespace Elrevia.Together.Tests.Patterns
{
	/// <summary>
	/// Templets saved and applied, and the Observer pattern and its participants, on a C# project of a
	/// user's own opened by the start, with a class diagram Board; each job is refused by the licence
	/// from the start and tried behind the check.
	/// </summary>
	[Collection("Start")]
	public class TempletTests : IDisposable
	{
		private const BindingFlags Field = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;
		private const string Weather = "namespace Weather\n{\n    public class Sensor\n    {\n        private double reading;\n\n"
			+ "        public double Read()\n        {\n            return reading;\n        }\n\n        public void Reset()\n        {\n            reading = 0;\n        }\n    }\n\n"
			+ "    public class Panel\n    {\n    }\n\n    public interface IGauge\n    {\n        void Show();\n    }\n\n"
			+ "    public class Dial : IGauge\n    {\n        public void Show() { }\n    }\n}\n";

		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "Templets" + Guid.NewGuid().ToString("N"));
		private readonly Entity m_project;
		private readonly ReferenceCollection m_board;
		private string m_templet, m_upid;

		public TempletTests()
		{
			Directory.CreateDirectory(m_folder);
			File.WriteAllText(Path.Combine(m_folder, "Weather.cs"), Weather);
			HostSession.Start();
			m_project = HostSession.OpenProject(m_folder);
			m_board = Find("Weather").createChildReferenceCollection("Class Diagram", null);
			m_board.setPropertyValue("$name", "Board");
			foreach (string name in new[] { "Sensor", "Panel", "IGauge", "Dial" })
				m_board.addReference(Find("Weather." + name), null);
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.Delete(m_folder, true);
			if (m_templet == null)
				return;
			File.Delete(m_templet);
			PatternRegistry.GetShortcutRepository().Find(m_upid).Delete();
			PatternRegistry.GetShortcutRepository().Save();
		}

		private Entity Find(string path)
		{
			return (Entity)ModelAccess.getInstance().FindByName(m_project.getName() + "." + path);
		}

		private string Source(string file)
		{
			return File.ReadAllText(Path.Combine(m_folder, file)).Replace("\r", "");
		}

		/// <summary>The errors of compiling the project's sources as a library.</summary>
		private string[] Errors()
		{
			return Microsoft.CodeAnalysis.CSharp.CSharpCompilation.Create("Weather", Directory.GetFiles(m_folder, "*.cs").Select(f => Microsoft.CodeAnalysis.CSharp.CSharpSyntaxTree.ParseText(File.ReadAllText(f))),
				new[] { Microsoft.CodeAnalysis.MetadataReference.CreateFromFile(typeof(object).Assembly.Location) }, new Microsoft.CodeAnalysis.CSharp.CSharpCompilationOptions(Microsoft.CodeAnalysis.OutputKind.DynamicallyLinkedLibrary))
				.GetDiagnostics().Where(d => d.Severity == Microsoft.CodeAnalysis.DiagnosticSeverity.Error).Select(d => d.ToString()).ToArray();
		}

		/// <summary>The context the start gives the action on the element as Board shows it, which the licence leaves disabled.</summary>
		private ActionContext Refused(string actionId, string path)
		{
			ReferenceCollection diagram;
			Element subject = HostSession.Subject(m_project.getName() + "." + path, out diagram);
			Assert.Same(m_board, diagram);
			IAction action = ActionsAccess.ActionRegistry.GetAction(actionId);
			ActionContext context = HostSession.Context(action, subject, diagram, null);
			Assert.Equal("disabled", HostSession.State(action, context));
			return context;
		}

		/// <summary>Behind the check: Save as templet on the class, with the name typed into the general data; the wizard's message if it does not save.</summary>
		private string SaveAsTemplet(string type, string name)
		{
			using (Form save = new Elrevia.Together.DesignPatterns.UI.Templet.CreateTempletWizard(Refused("$save_as_template", "Weather." + type)))
			{
				save.Show();
				GridItem typed = ((PropertyGrid)save.GetType().GetField("pgGeneral", Field).GetValue(save)).SelectedGridItem;
				foreach (GridItem item in typed.Parent.GridItems)
					if (item.Label == "Name")
						typed = item;
				typed.GetType().GetMethod("SetValue", Field).Invoke(typed, new object[] { name, null });
				((Button)save.GetType().GetField("btnSave", Field).GetValue(save)).PerformClick();
				TemplateEditor editor = (TemplateEditor)save.GetType().GetField("editor", Field).GetValue(save);
				if (save.DialogResult == DialogResult.OK)
				{
					m_templet = editor.TemplatePath.Replace('\\', Path.DirectorySeparatorChar);
					m_upid = editor.GeneralData.Upid;
				}
				return save.DialogResult == DialogResult.OK ? null : ((TextBox)save.GetType().GetField("txtMessage", Field).GetValue(save)).Text;
			}
		}

		/// <summary>Behind the check: the pattern wizard on Board, the pattern picked, the values typed into its grid, OK.</summary>
		private void ApplyOnBoard(string pattern, params string[] parameters)
		{
			using (Form wizard = new Elrevia.Together.DesignPatterns.UI.PatternWizard(Refused("$create_by_pattern", "Weather.Board"), Elrevia.Together.DesignPatterns.InternalAPI.Registry.PatternCategory.Class))
			{
				wizard.Show();
				TreeView patterns = (TreeView)wizard.GetType().GetField("trvPatterns", Field).GetValue(wizard);
				patterns.SelectedNode = patterns.Nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(n.Nodes.Cast<TreeNode>())).First(n => n.Text == pattern);
				object grid = ((PropertyGrid)((Panel)wizard.GetType().GetField("pnlPatternProperties", Field).GetValue(wizard)).Controls[0]).SelectedObject;
				for (int i = 0; i < parameters.Length; i += 2)
					TypeDescriptor.GetProperties(grid)[parameters[i]].SetValue(grid, parameters[i + 1]);
				wizard.DialogResult = DialogResult.OK;
				wizard.Close();
				Assert.False(wizard.Visible);
			}
		}

		[Fact]
		public void SaveAsTempletOnAClassWithMembersSavesThem()
		{
			Assert.Null(SaveAsTemplet("Sensor", "SensorTemplet"));

			string templet = File.ReadAllText(m_templet);
			Assert.Contains("value=\"Read\"", templet);
			Assert.Contains("value=\"Reset\"", templet);
			Assert.Contains("value=\"reading\"", templet);
		}

		[Fact]
		public void ObserverOnAClassTheProjectHasNamesTheSubjectItMadeThroughout()
		{
			ApplyOnBoard("Observer", "Subject", "Sensor");
			IPattern participant = PatternManagerAccess.Manager.GetPattern("Observer.ConcreteObserver");
			participant.GetProperties()["$container"] = Find("Weather.Board.Observer").getUniqueName().getID();
			Assert.True(participant.Prepare() && participant.CanApply() && participant.Apply());

			Assert.Contains("void Update(Weather.Sensor1 subject);", Source("IObserver.cs"));
			Assert.Contains("Update(Weather.Sensor1 subject)", Source("ConcreteObserver.cs"));
			Assert.Empty(Errors());
		}

		[Fact]
		public void TempletSavedFromAClassWritesItsMethodBodyOnceWhenAppliedAgain()
		{
			Assert.Null(SaveAsTemplet("Dial", "DialTemplet"));
			ApplyOnBoard("DialTemplet");

			Assert.Contains("publicvoidShow(){}}", string.Concat(Source("Dial1.cs").Where(c => !char.IsWhiteSpace(c))));
			Assert.Empty(Errors());
		}

		[Fact]
		public void ParticipantAddedFromTheStartIsShownOnTheDiagramHoldingThePattern()
		{
			ApplyOnBoard("Observer");
			Entity pattern = Find("Weather.Board.Observer");
			foreach (string name in new[] { "Thermometer", "Barometer" })
			{
				bool refused = false;
				Timer timer = new Timer { Interval = 100 };
				timer.Tick += delegate
				{
					Form wizard = Application.OpenForms.Count == 0 ? null : Application.OpenForms[Application.OpenForms.Count - 1];
					if (wizard == null || wizard.GetType().Name != "PatternActionWizard")
						return;
					timer.Stop();
					((Button)wizard.GetType().GetField("btnOK", Field).GetValue(wizard)).PerformClick();
					refused = Find("Weather." + name) == null;
					// Behind the check: the name typed, then what OK does once the licence allows the pattern.
					object grid = wizard.Controls.OfType<PropertyGrid>().Single().SelectedObject;
					TypeDescriptor.GetProperties(grid)["Name"].SetValue(grid, name);
					wizard.GetType().GetMethod("OnOK", Field).Invoke(wizard, new object[] { null, EventArgs.Empty });
					wizard.Close();
				};
				timer.Start();
				Assert.Equal("$add_participant.Observer.ConcreteObserver: Apply answered false", HostSession.Run("$add_participant.Observer.ConcreteObserver", ModelAccess.QualifiedName(pattern)));
				Assert.True(refused);
				Assert.NotNull(m_board.findReference(Find("Weather." + name).getUniqueName().getID()));
			}

			Assert.Equal("Subject: Subject\r\nObserver: IObserver\r\nConcreteObserver: Thermometer\r\nConcreteObserver: Barometer",
				Elrevia.Together.DesignPatterns.Model.Utils.ParticipantsUtil.getParticipants(pattern));
			Assert.Empty(Errors());
		}
	}
}
