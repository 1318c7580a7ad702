using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.DesignPatterns;
using Elrevia.Together.OpenAPI3.Extensibility;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.ModuleManager;
using Xunit;

namespace Elrevia.Together.Tests.Patterns
{
	/// <summary>Design patterns applied as the pattern actions and wizards apply them, past the licence check that guards those actions.</summary>
	[Collection("Start")]
	public class PatternTests : IDisposable
	{
		private Entity m_sourceProject;
		private string m_hostFolder;

		public PatternTests()
		{
			if (ModuleManagerAccess.Manager.FindModule("Module.DesignPatterns.Model") == null)
			{
				if (Elrevia.Together.InternalAPI.License.LicenseManagerAccess.LicenseManager == null)
					Elrevia.Together.License.LicenseSetup.Setup();
				Type plugin = typeof(Elrevia.Together.DesignPatterns.PatternModule).Assembly.GetType("PatternPlugin");
				((ITogetherPlugin)Activator.CreateInstance(plugin, true)).OnLoad();
			}
		}

		public void Dispose()
		{
			if (m_hostFolder != null)
			{
				Elrevia.Stubs.Host.HostSession.CloseProject();
				System.IO.Directory.Delete(m_hostFolder, true);
			}
			if (m_sourceProject == null)
				return;
			string folder = m_sourceProject.getPropertyValue("$path");
			ModelAccess.getInstance().CloseProject(m_sourceProject);
			System.IO.Directory.Delete(folder, true);
		}

		private static Entity NewProject()
		{
			return ModelAccess.getInstance().CreateProject("Patterns" + Guid.NewGuid().ToString("N"), "csharp", System.IO.Path.GetTempPath());
		}

		private static Entity Child(Entity parent, string metaclass, string name)
		{
			Entity child = parent.createChildEntity(metaclass, null);
			child.setPropertyValue("$name", name);
			child.setPropertyValue("Namespace", "Shapes");
			child.setPropertyValue("$language", "csharp");
			return child;
		}

		private static Entity Find(Entity parent, string metaclass, string name)
		{
			EntityEnumeration children = parent.childEntities();
			while (children.hasMoreElements())
			{
				Entity e = children.next();
				if (e.getUniqueName().getMetaclass() == metaclass && (name == null || name == e.getPropertyValue("$name")))
					return e;
			}
			return null;
		}

		/// <summary>The class Square of a project opened from a folder holding its source file.</summary>
		private Entity SquareSource(out string source)
		{
			string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "Patterns" + Guid.NewGuid().ToString("N"));
			System.IO.Directory.CreateDirectory(folder);
			source = System.IO.Path.Combine(folder, "Square.cs");
			System.IO.File.WriteAllText(source, "namespace Shapes\n{\n    public class Square\n    {\n    }\n}\n");
			m_sourceProject = ModelAccess.getInstance().OpenProject(folder, "csharp");
			return (Entity)ModelAccess.getInstance().FindByName(m_sourceProject.getName() + ".Shapes.Square");
		}

		private const string CarAndEngine = "namespace Shop\n{\n    public class Car\n    {\n    }\n\n    public class Engine\n    {\n    }\n}\n";

		/// <summary>
		/// A project folder holding the source given, opened by the start, with a class diagram
		/// showing the types named (dotted paths below the project).
		/// </summary>
		private ReferenceCollection HostProject(string source, params string[] shown)
		{
			m_hostFolder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "Patterns" + Guid.NewGuid().ToString("N"));
			System.IO.Directory.CreateDirectory(m_hostFolder);
			System.IO.File.WriteAllText(System.IO.Path.Combine(m_hostFolder, "Code.cs"), source);
			Elrevia.Stubs.Host.HostSession.Start();
			Entity project = Elrevia.Stubs.Host.HostSession.OpenProject(m_hostFolder);
			ReferenceCollection diagram = project.createChildReferenceCollection("Class Diagram", null);
			foreach (string name in shown)
				diagram.addReference((Entity)ModelAccess.getInstance().FindByName(project.getName() + "." + name), null);
			return diagram;
		}

		/// <summary>The element named below the diagram's project, as the start gives it (its reference on the diagram).</summary>
		private static Element OnDiagram(ReferenceCollection diagram, string name)
		{
			ReferenceCollection shownOn;
			Element element = Elrevia.Stubs.Host.HostSession.Subject(((Entity)diagram.getParent()).getName() + "." + name, out shownOn);
			Assert.Same(diagram, shownOn);
			return element;
		}

		/// <summary>Picks the pattern in the wizard's tree and presses OK.</summary>
		private static void ChooseInWizard(Form wizard, string pattern)
		{
			wizard.Show();
			TreeView patterns = (TreeView)wizard.GetType().GetField("trvPatterns", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(wizard);
			patterns.SelectedNode = FindNode(patterns.Nodes, pattern);
			Assert.NotNull(patterns.SelectedNode);
			wizard.DialogResult = DialogResult.OK;
			wizard.Close();
		}

		/// <summary>The class Square implementing an interface with one property and one operation, as Create stub and Create proxy expect.</summary>
		private Entity Square(out string source)
		{
			Entity square = SquareSource(out source);
			Entity shape = Child(square.getParent(), "Interface", "IShape");
			Child(shape, "Property", "Area").setPropertyValue("TypeName", "double");
			Child(shape, "Operation", "Scale").setPropertyValue("TypeName", "void");
			square.setPropertyValue("ImplementsText", "IShape");
			Entity template = ModelAccess.getInstance().createEntityTemplate();
			template.setObjectPropertyValue("Source", square);
			template.setObjectPropertyValue("Destination", shape);
			square.createChildEntity("Implementation Link", template);
			return square;
		}

		/// <summary>
		/// Applies the pattern as the pattern wizard does: context properties, Prepare, the values typed
		/// into the parameter grid of "$ui", then CanApply and Apply; gives the errors when Apply fails.
		/// </summary>
		private static string Apply(string upid, Entity container, params string[] parameters)
		{
			IPattern pattern = PatternManagerAccess.Manager.GetPattern(upid);
			pattern.GetProperties()["$container"] = container.getUniqueName().getID();
			Assert.True(pattern.Prepare(), Errors(pattern));
			object grid = ((PropertyGrid)pattern.GetProperties()["$ui"]).SelectedObject;
			for (int i = 0; i < parameters.Length; i += 2)
				TypeDescriptor.GetProperties(grid)[parameters[i]].SetValue(grid, parameters[i + 1]);
			Assert.True(pattern.CanApply(), Errors(pattern));
			return pattern.Apply() ? null : Errors(pattern);
		}

		private static Entity ApplyObserver(Entity container)
		{
			Assert.Null(Apply("Observer", container, "Subject", "Stock"));
			return Find(container, "Pattern", "Observer");
		}

		private static string Errors(IPattern pattern)
		{
			string errors = "";
			foreach (object error in (ArrayList)pattern.GetProperties()["$out_errors"])
				errors += error.GetType().GetProperty("Message").GetValue(error) + " " + error.GetType().GetProperty("Source").GetValue(error) + "; ";
			return errors;
		}

		private static Entity Participant(Entity pattern, string role)
		{
			EntityEnumeration links = pattern.childEntities();
			while (links.hasMoreElements())
			{
				Entity link = links.next();
				if (link.getPropertyValue("@supplierRole") == role)
					return (Entity)((Link)link).Destination;
			}
			return null;
		}

		[Fact]
		public void CreateStubWritesTheInterfaceMembersIntoTheClassSource()
		{
			string source;
			Entity square = Square(out source);
			Assert.Null(Apply("Create stub", square));

			Assert.Equal("double", Find(square, "Property", "Area").getPropertyValue("TypeName"));
			string text = System.IO.File.ReadAllText(source);
			Assert.Contains("public double Area", text);
			Assert.Contains("return 0;", text);
			Assert.Contains("Scale()", text);
		}

		[Fact]
		public void CreateStubImplementsExplicitlyAnOperationTheClassHasWithAnotherType()
		{
			string source;
			Entity square = Square(out source);
			Child(square, "Operation", "Scale").setPropertyValue("TypeName", "int");
			Assert.Null(Apply("Create stub", square));

			string text = System.IO.File.ReadAllText(source);
			Assert.Contains("public int Scale()", text);
			Assert.Contains("\tvoid Shapes.IShape.Scale()", text);
		}

		[Fact]
		public void CreateStubReturnsACharsDefaultFromACharOperation()
		{
			string source;
			Entity square = Square(out source);
			Child(Find(square.getParent(), "Interface", "IShape"), "Operation", "Initial").setPropertyValue("TypeName", "char");
			Assert.Null(Apply("Create stub", square));

			Assert.Contains("return '\\0';", System.IO.File.ReadAllText(source));
		}

		[Fact]
		public void CreateProxyForwardsAParameterWhoseTypeTakesTwoTypeArguments()
		{
			string source;
			Entity square = Square(out source);
			Entity put = Child(Find(square.getParent(), "Interface", "IShape"), "Operation", "Put");
			put.setPropertyValue("TypeName", "void");
			put.setPropertyValue("Params", "System.Collections.Generic.Dictionary<string, int> sizes");
			Assert.Null(Apply("Create proxy", square, "interface", "IShape", "attribute", "inner"));

			Assert.Contains("inner.Put(sizes)", System.IO.File.ReadAllText(source));
		}

		[Fact]
		public void CreateProxyWritesMembersDelegatingToTheAttribute()
		{
			string source;
			Entity square = Square(out source);
			Assert.Null(Apply("Create proxy", square, "interface", "IShape", "attribute", "inner"));

			Assert.Equal("double", Find(square, "Property", "Area").getPropertyValue("TypeName"));
			string text = System.IO.File.ReadAllText(source);
			Assert.Contains("return inner.Area;", text);
			Assert.Contains("inner.Area=value;", text);
			Assert.Contains("inner.Scale(", text);
		}

		private static TreeNode FindNode(TreeNodeCollection nodes, string text)
		{
			foreach (TreeNode node in nodes)
			{
				TreeNode found = node.Text == text ? node : FindNode(node.Nodes, text);
				if (found != null)
					return found;
			}
			return null;
		}

		[Fact]
		public void CodeTemplateWritesTheMemberIntoTheClassSource()
		{
			string source;
			Entity square = SquareSource(out source);

			Assert.Null(Apply("csharp-member/Method", square, "%Name%", "Area", "%Type%", "double"));

			Assert.NotNull(Find(square, "Operation", "Area"));
			Assert.Contains("public double Area()", System.IO.File.ReadAllText(source));
			Assert.Contains("return default(double);", System.IO.File.ReadAllText(source));
		}

		[Fact]
		public void CodeTemplateWhoseTextFileIsGoneIsRefusedWithTheReason()
		{
			string source;
			Entity square = SquareSource(out source);
			string folder = System.IO.Path.GetDirectoryName(source);
			System.IO.File.WriteAllText(System.IO.Path.Combine(folder, "Getter.properties"), "defaultName=Value\ncreatedMetaclasses=Operation\n");
			IPattern template = new Elrevia.Together.DesignPatterns.Core.Template.TemplateMember("csharp-member/Getter", System.IO.Path.Combine(folder, "Getter.member"), System.IO.Path.Combine(folder, "Getter"), "csharp");
			template.GetProperties()["$container"] = square.getUniqueName().getID();

			Assert.False(template.Prepare());
			Assert.False(template.CanApply());
			Assert.Contains("Getter.member", Errors(template));
		}

		[Fact]
		public void WizardAppliesTheChosenTempletOnTheDiagram()
		{
			Entity project = NewProject();
			ReferenceCollection diagram = project.createChildReferenceCollection("Class Diagram", null);
			ActionContext context = new ActionContext(ActionUseArea.Diagram, diagram);
			context.Diagram = diagram;
			using (Form wizard = new Elrevia.Together.DesignPatterns.UI.PatternWizard(context, Elrevia.Together.DesignPatterns.InternalAPI.Registry.PatternCategory.Class))
			{
				wizard.Show();
				TreeView patterns = (TreeView)wizard.GetType().GetField("trvPatterns", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(wizard);
				patterns.SelectedNode = FindNode(patterns.Nodes, "Observer");
				wizard.DialogResult = DialogResult.OK;
				wizard.Close();
			}

			Entity pattern = Find(project, "Pattern", "Observer");
			Entity subject = Participant(pattern, "_Subject");
			Entity observer = Participant(pattern, "_Observer");
			Assert.Equal("IObserver observer", Find(subject, "Operation", "Attach").getPropertyValue("Params"));
			Assert.Equal("Subject subject", Find(observer, "Operation", "Update").getPropertyValue("Params"));
			Assert.True(diagram.FindReferencesForOrigin(subject).hasMoreElements());
		}

		[Fact]
		public void TempletNamingAnUnknownVariableDoesNotCompile()
		{
			string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "Patterns" + Guid.NewGuid().ToString("N") + ".xml");
			System.IO.File.WriteAllText(file, "<tgroot><templet><input /><output /><locals /><body><create number=\"10\">"
				+ "<in name=\"parent\" value=\"#Container\" /><in name=\"shapetype\" value=\"Class\" /><in name=\"name\" value=\"@Missing\" />"
				+ "</create></body></templet></tgroot>");
			try
			{
				IPatternContext context = CompilerService.GetInstance().CreateTemporaryContext(file);
				Assert.True(context.IsLoaded);
				Assert.False(CompilerService.GetInstance().Compile(context));
				Assert.Equal("Unknown variable \"@Missing\".", context.getError(0).Message);
			}
			finally
			{
				System.IO.File.Delete(file);
			}
		}

		[Fact]
		public void AddParticipantFromTheStartAppliesNothingWhileTheLicenceRefusesAndBehindTheCheckAddsIt()
		{
			Entity project = (Entity)HostProject(CarAndEngine).getParent();
			ApplyObserver(project);
			// Applied outside a diagram, the pattern is made in the project's default diagram.
			Entity pattern = (Entity)ModelAccess.getInstance().FindByName(project.getName() + ".PackageDiagram1.Observer");
			Entity refused = null;
			Timer timer = new Timer { Interval = 100 };
			timer.Tick += delegate
			{
				Form wizard = Application.OpenForms.Count == 0 ? null : Application.OpenForms[Application.OpenForms.Count - 1];
				if (wizard == null || wizard.GetType().Name != "PatternActionWizard")
					return;
				timer.Stop();
				((Button)wizard.GetType().GetField("btnOK", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(wizard)).PerformClick();
				refused = Find(project, "Class", "ConcreteObserver");
				// Behind the check: what OK does once the licence allows the pattern.
				wizard.GetType().GetMethod("OnOK", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(wizard, new object[] { null, EventArgs.Empty });
				wizard.Close();
			};
			timer.Start();
			Assert.Equal("$add_participant.Observer.ConcreteObserver: Apply answered false", Elrevia.Stubs.Host.HostSession.Run("$add_participant.Observer.ConcreteObserver", project.getName() + ".PackageDiagram1.Observer"));

			Assert.Null(refused);
			Assert.Same(Participant(pattern, "_ConcreteObserver"), Find(project, "Class", "ConcreteObserver"));
		}

		[Fact]
		public void LinkByPatternCreatesTheLinkAndItsField()
		{
			Entity project = NewProject();
			Entity car = Child(project, "Class", "Car");
			Entity engine = Child(project, "Class", "Engine");

			Element link = PatternManagerAccess.Manager.CreateLinkByPattern(PatternManagerAccess.Manager.GetPattern("Association"), car, engine);

			Assert.Same(engine, ((Link)link).Destination);
			Assert.Equal("engine", link.getPropertyValue("@supplierRole"));
			Assert.Equal("Engine", Find(car, "Attribute", "engine").getPropertyValue("TypeName"));
		}

		[Fact]
		public void LinkByPatternLinksTwoClassesDrawnOnADiagram()
		{
			ReferenceCollection diagram = HostProject(CarAndEngine, "Shop.Car", "Shop.Engine");
			Element engine = OnDiagram(diagram, "Shop.Engine");
			Element car = OnDiagram(diagram, "Shop.Car");
			LinkByPatternAction action = (LinkByPatternAction)ActionsAccess.ActionRegistry.GetAction("$link_by_pattern");
			// The link tool's drag from Car to Engine on the diagram, as the start hands it (--run '$link_by_pattern' Car Engine).
			ActionContext context = Elrevia.Stubs.Host.HostSession.Context(action, car, diagram, engine);

			Assert.True(action.CanAcceptSource(context, car));
			Assert.True(action.CanAcceptDestination(context, engine));
			using (Form wizard = new Elrevia.Together.DesignPatterns.UI.PatternWizard(context, Elrevia.Together.DesignPatterns.InternalAPI.Registry.PatternCategory.Link))
				ChooseInWizard(wizard, "Association");

			Entity carClass = ((Reference)car).getEntity();
			Assert.Equal("Engine", Find(carClass, "Attribute", "engine").getPropertyValue("TypeName"));
			Assert.Same(((Reference)engine).getEntity(), ((Link)Find(carClass, "Association Link", null)).Destination);
		}

		[Fact]
		public void SavedTempletAppliesAgainElsewhere()
		{
			Entity engines = NewProject().createChildEntity("Package", null);
			engines.setPropertyValue("$name", "Engines");
			engines.createChildReferenceCollection("Class Diagram", null);
			Child(Child(engines, "Class", "Engine"), "Operation", "Start").setPropertyValue("TypeName", "void");

			TemplateEditor editor = new TemplateEditor(new ActionContext(ActionUseArea.ContextMenu, engines));
			editor.LoadTree(new TreeView(), new Elrevia.Together.DesignPatterns.UI.Templet.TemplateParameterList(editor.Subjects), true);
			TextBox message = new TextBox();
			Assert.True(editor.ValidateName(message) && editor.ValidateBody(message), message.Text);
			System.IO.Directory.CreateDirectory(AppEnvironment.GetInstance().GetUserPath("templets"));
			Assert.True(editor.SaveTemplate());
			try
			{
				PatternRegistry.GetRegistry().Synchronize();
				Entity other = NewProject();
				Assert.Null(Apply(editor.GeneralData.Upid, other));
				Entity copy = Find(Find(other, "Package", "Engines"), "Class", "Engine");
				Assert.Equal("void", Find(copy, "Operation", "Start").getPropertyValue("TypeName"));
			}
			finally
			{
				System.IO.File.Delete(editor.TemplatePath.Replace('\\', System.IO.Path.DirectorySeparatorChar));
			}
		}

		[Fact]
		public void TempletSavedFromADiagramUnderATypedNameIsListedAndAppliedAsAPatternOfThatName()
		{
			ReferenceCollection diagram = HostProject(CarAndEngine, "Shop.Car", "Shop.Engine");
			Element car = OnDiagram(diagram, "Shop.Car");
			IActionContext context = Elrevia.Stubs.Host.HostSession.Context(ActionsAccess.ActionRegistry.GetAction("$save_as_template"), car, diagram, null);
			TemplateEditor editor;
			using (Form save = new Elrevia.Together.DesignPatterns.UI.Templet.CreateTempletWizard(context))
			{
				save.Show();
				System.Reflection.BindingFlags field = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
				editor = (TemplateEditor)save.GetType().GetField("editor", field).GetValue(save);
				GridItem name = ((PropertyGrid)save.GetType().GetField("pgGeneral", field).GetValue(save)).SelectedGridItem;
				foreach (GridItem item in name.Parent.GridItems)
					if (item.Label == "Name")
						name = item;
				// The name typed into the general data's grid.
				name.GetType().GetMethod("SetValue", field | System.Reflection.BindingFlags.Public).Invoke(name, new object[] { "CarTemplet", null });
				((Button)save.GetType().GetField("btnSave", field).GetValue(save)).PerformClick();
				Assert.True(save.DialogResult == DialogResult.OK, ((TextBox)save.GetType().GetField("txtMessage", field).GetValue(save)).Text);
			}
			try
			{
				Entity other = NewProject();
				ReferenceCollection otherDiagram = other.createChildReferenceCollection("Class Diagram", null);
				using (Form wizard = new Elrevia.Together.DesignPatterns.UI.PatternWizard(new ActionContext(ActionUseArea.Diagram, otherDiagram) { Diagram = otherDiagram }, Elrevia.Together.DesignPatterns.InternalAPI.Registry.PatternCategory.Class))
					ChooseInWizard(wizard, "CarTemplet");
				Assert.NotNull(Find(other, "Class", "Car"));
				Assert.NotNull(Find(other, "Pattern", "CarTemplet"));
			}
			finally
			{
				System.IO.File.Delete(editor.TemplatePath.Replace('\\', System.IO.Path.DirectorySeparatorChar));
				PatternRegistry.GetShortcutRepository().Find(editor.GeneralData.Upid).Delete();
				PatternRegistry.GetShortcutRepository().Save();
			}
		}

		[Fact]
		public void DeletePatternDeletesItsParticipants()
		{
			Entity project = NewProject();
			Entity pattern = ApplyObserver(project);
			Entity subject = Participant(pattern, "_Subject");

			DeletePatternAction delete = new DeletePatternAction();
			ActionContext context = new ActionContext(ActionUseArea.ContextMenu, pattern);
			Assert.True(delete.CanApply(context));
			delete.Apply(context);

			Assert.True(pattern.isDeleted());
			Assert.True(subject.isDeleted());
			Assert.Null(Find(project, "Interface", "IObserver"));
		}

		[Fact]
		public void HideAndShowParticipantsOnTheDiagram()
		{
			Entity project = NewProject();
			Entity pattern = ApplyObserver(project);
			ReferenceCollection diagram = project.createChildReferenceCollection("Class Diagram", null);
			Reference subject = diagram.addReference(Participant(pattern, "_Subject"), null);
			ActionContext context = new ActionContext(ActionUseArea.ContextMenu, pattern);
			context.Diagram = diagram;
			HideParticipantsAction hide = new HideParticipantsAction();
			ShowParticipantsAction show = new ShowParticipantsAction();

			Assert.False(show.CanApply(context));
			Assert.True(hide.CanApply(context));
			hide.Apply(context);
			Assert.Equal(bool.TrueString, subject.getPropertyValue("$hidden"));
			Assert.False(hide.CanApply(context));
			Assert.True(show.CanApply(context));
			show.Apply(context);
			Assert.Equal(bool.FalseString, subject.getPropertyValue("$hidden"));
		}

		[Fact]
		public void DiagramShowingAPatternDraws()
		{
			ReferenceCollection diagram = HostProject(CarAndEngine, "Shop.Car");
			diagram.addReference(ApplyObserver((Entity)diagram.getParent()), null);
			string png = System.IO.Path.Combine(m_hostFolder, "diagram.png");

			Elrevia.Stubs.Host.HostSession.Png(diagram.getUniqueName().getID().ToString(), png);
			Assert.True(new System.IO.FileInfo(png).Length > 0);
		}

		[Fact]
		public void RecognizeFindsTheObserverWrittenInAProject()
		{
			ReferenceCollection diagram = HostProject("namespace News\n{\n    public interface IReader\n    {\n        void Update(Paper paper);\n    }\n\n"
				+ "    public class Paper\n    {\n        public void Attach(IReader reader)\n        {\n        }\n    }\n}\n", "News.IReader", "News.Paper");
			ReferenceCollection shownOn;
			Element subject = Elrevia.Stubs.Host.HostSession.Subject(diagram.getUniqueName().getID().ToString(), out shownOn);
			IAction recognize = ActionsAccess.ActionRegistry.GetAction("$recognize_pattern");
			IActionContext context = Elrevia.Stubs.Host.HostSession.Context(recognize, subject, shownOn, null);

			Assert.Equal("disabled", Elrevia.Stubs.Host.HostSession.State(recognize, context));
			recognize.Apply(context);

			Entity pattern = Find(diagram, "Pattern", "Observer");
			Assert.Equal("IReader", Participant(pattern, "_Observer").getPropertyValue("$name"));
			Assert.Equal("Paper", Participant(pattern, "_Subject").getPropertyValue("$name"));
		}

		[Fact]
		public void ImplementationsStillCheckedKeepsOnlyTheImplementationBoundToTheRole()
		{
			ReferenceCollection diagram = HostProject("namespace Shapes\n{\n    public interface IShape\n    {\n    }\n\n"
				+ "    public class Square : IShape\n    {\n    }\n\n    public class Circle : IShape\n    {\n    }\n}\n");
			string shapes = ((Entity)diagram.getParent()).getName() + ".Shapes.";
			Elrevia.Together.DesignPatterns.Core.Harvesting.Participants participants = new Elrevia.Together.DesignPatterns.Core.Harvesting.Participants();
			participants.Add("_Concrete", (Entity)ModelAccess.getInstance().FindByName(shapes + "Square"));
			Elrevia.Together.DesignPatterns.Core.Harvesting.Fact implementations = new Elrevia.Together.DesignPatterns.Core.Harvesting.ImplementationsFact("_Concrete", true);

			Assert.True(implementations.accept((Entity)ModelAccess.getInstance().FindByName(shapes + "IShape"), participants));
			Assert.Equal(1, implementations.EntityCount);
			Assert.Equal("Square", implementations.getEntity(0).getPropertyValue("$name"));
		}

		[Fact]
		public void TransformMakesTheDiagramsClassesAgainInAPackage()
		{
			ReferenceCollection diagram = HostProject(CarAndEngine, "Shop.Car", "Shop.Engine");

			using (Form transform = new TransformPimToPsmDialog(diagram, null))
			{
				transform.Show();
				((Button)transform.GetType().GetField("btnOK", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(transform)).PerformClick();
			}

			Entity psm = Find((Entity)diagram.getParent(), "Package", "CSharp");
			Assert.NotNull(Find(psm, "Class", "Car"));
			Assert.NotNull(Find(psm, "Class", "Engine"));
		}

		[Fact]
		public void OrganizerRegistryAndSaveDialogsOpen()
		{
			Entity project = NewProject();
			Entity engine = Child(project, "Class", "Engine");
			project.createChildReferenceCollection("Class Diagram", null).addReference(engine, null);
			using (Form organizer = new Elrevia.Together.DesignPatterns.UI.RegistryOrganizer())
			using (Elrevia.Together.DesignPatterns.UI.PatternRegistryDialog registry = new Elrevia.Together.DesignPatterns.UI.PatternRegistryDialog("Observer"))
			using (Form save = new Elrevia.Together.DesignPatterns.UI.Templet.CreateTempletWizard(new ActionContext(ActionUseArea.ContextMenu, engine)))
			{
				foreach (Form form in new Form[] { organizer, registry, save })
				{
					form.Show();
					Application.DoEvents();
					Assert.True(form.Visible, form.Text);
				}
				ListView patterns = (ListView)registry.Controls[0];
				Assert.Equal("Observer", ((ListViewItem)patterns.SelectedItems[0]).SubItems[1].Text);
				TreeView design = (TreeView)save.Controls[1];
				Assert.True(design.GetNodeCount(true) > 4);
			}
		}
	}
}
