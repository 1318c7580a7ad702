/*
 * Runs the host from its start with one C# source folder per test. It checks licensing, the
 * modules loaded, actions and menus named from the start, diagrams drawn to PNG, model edits that
 * survive reopening the project, and the undo context each command runs in. The constructor writes
 * Shapes/Shape.cs into a fresh folder, starts the host session and opens the folder as the
 * project; Dispose closes it and deletes the folder. Several tests close and reopen the project to
 * show that what they made was written to the folder. Tests that raise a modal dialog first start
 * a WinForms timer that finds the dialog among the open forms and answers it.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Elrevia.Stubs.Host;
using Elrevia.Together.InternalAPI.License;
using Elrevia.Together.InternalAPI.Undo;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Commands;
using Elrevia.Together.OpenAPI3.IDECore;
using Elrevia.Together.OpenAPI3.IDECore.Project;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.ModelView;
using Elrevia.Together.OpenAPI3.ModuleManager;
using Elrevia.Together.OpenAPI3.ServiceProvider;
using Xunit;

namespace Elrevia.Together.Tests.Start
{
	/// <summary>The program's start as the host wires it; one project folder per test.</summary>
	[Collection("Start")]
	public class StartTests : IDisposable
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "start-" + Guid.NewGuid().ToString("N"));
		private readonly Entity m_project;

		public StartTests()
		{
			Directory.CreateDirectory(Path.Combine(m_folder, "Shapes"));
			File.WriteAllText(Path.Combine(m_folder, "Shapes", "Shape.cs"), "namespace Demo\n{\n    public class Shape\n    {\n    }\n}\n");
			HostSession.Start();
			m_project = HostSession.OpenProject(m_folder);
		}

		public void Dispose()
		{
			HostSession.CloseProject();
			Directory.Delete(m_folder, true);
		}

		/// <summary>
		/// Full element names passed to HostSession are this project name followed by a dotted
		/// path.
		/// </summary>
		private string Name { get { return m_project.getName(); } }

		[Fact]
		public void Licence_refuses_every_feature_and_diagram_and_keeps_refusing()
		{
			// With no valid licence, setup returns a non-zero result. The manager then refuses a
			// feature, a known diagram kind and an unknown one alike, and it returns no pattern
			// list.
			Assert.False(HostSession.LicenseValid);
			Assert.NotEqual(0, Elrevia.Together.License.LicenseSetup.Setup());
			ILicenseManager licence = LicenseManagerAccess.LicenseManager;
			Assert.False(licence.IsFeatureAllowed("license.csharp"));
			Assert.False(licence.IsDiagramAllowed("Class Diagram"));
			Assert.False(licence.IsDiagramAllowed("No Such Diagram"));
			Assert.Null(licence.GetPatternList());
		}

		[Fact]
		public void Start_loads_the_plugins_of_the_build_and_says_the_product_and_which_failed()
		{
			Assert.NotNull(ModuleManagerAccess.Manager.FindModule("Module.IdeCore"));
			Assert.NotNull(ModuleManagerAccess.Manager.FindModule("Module.LanguageSupport.CSharp"));
			StringWriter said = new StringWriter();
			HostSession.Started(said);
			// Carriage returns are removed before splitting, so the lines compare equally
			// whichever line ending is written.
			string[] lines = said.ToString().Replace("\r", "").Split('\n');
			// The second line of the start report names the product.
			Assert.Equal("product: Elrevia Together", lines[1]);
			Assert.Contains("loaded Elrevia.Together.IDECoreImpl.IdeCoreModule", lines);
			// A module the licence refuses is reported by name with the reason, not left out of
			// the report.
			Assert.Contains("not started CaliberRmTgNet.CaliberModule: the licence refused it", lines);
		}

		[Fact]
		public void Png_option_draws_a_diagram_kept_in_the_project_folder_with_its_link()
		{
			ReferenceCollection diagram = m_project.createChildReferenceCollection("State Diagram", null);
			Elrevia.Together.OpenAPI3.Diagram.DiagramManagerAccess.Manager.openDiagram(diagram.getUniqueName().getID());
			Reference[] states = new Reference[2];
			for (int i = 0; i < 2; i++)
			{
				// Each state gets an 80x40 box: the first at x 20 and the second at x 220 (20 +
				// 200 * 1), both at y 20.
				ActionContext context = new ActionContext(ActionUseArea.CANVAS, diagram) { Diagram = diagram };
				context.SetParameter("$bounds", new System.Drawing.Rectangle(20 + 200 * i, 20, 80, 40));
				Assert.True(ActionsUtil.ExecuteUndoableAction(ActionsAccess.ActionRegistry.GetAction("$create_state"), context));
				// The reference just added is the i-th on the diagram, because the diagram was
				// empty before the loop.
				states[i] = (Reference)diagram.AllReferences[i];
			}
			ActionContext link = new ActionContext(ActionUseArea.CANVAS, diagram) { Diagram = diagram };
			link.SetParameter("Source", states[0]);
			link.SetParameter("Destination", states[1]);
			Assert.True(ActionsUtil.ExecuteUndoableAction(ActionsAccess.ActionRegistry.GetAction("$create_transition_link"), link));
			// The project is closed and reopened so the PNG is drawn from what was saved to the
			// folder.
			HostSession.CloseProject();
			string png = Path.Combine(m_folder, "d.png");
			HostSession.OpenProject(m_folder);
			// 300x60 is where the second state's box ends: 220 + 80 across and 20 + 40 down.
			Assert.Equal(png + ": 300x60", HostSession.Png(diagram.getName(), png));
			using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(png))
			{
				// y 40 is the states' vertical middle (20 + 40 / 2). Range(100, 120) covers x 100
				// to 219, the gap between the first box's right edge and the second's left edge,
				// so any non-white pixel there belongs to the transition line.
				Assert.True(Enumerable.Range(100, 120).Any(x => bitmap.GetPixel(x, 40).ToArgb() != System.Drawing.Color.White.ToArgb()));
				// x 20 is the first state's left edge, so a non-white pixel there shows the state
				// itself was drawn.
				Assert.NotEqual(System.Drawing.Color.White.ToArgb(), bitmap.GetPixel(20, 40).ToArgb());
			}
		}

		[Fact]
		public void Create_actions_make_elements_kept_in_the_project_folder()
		{
			Assert.Equal("$create_class: done (" + Name + ".Class1)", HostSession.Run("$create_class", Name));
			// A destructor is only applicable on a class, so running it on the project is refused.
			Assert.Equal("$create_destructor: not applicable", HostSession.Run("$create_destructor", Name));
			Assert.Equal("$create_destructor: done (" + Name + ".Class1.~Class1)", HostSession.Run("$create_destructor", Name + ".Class1"));
			// After reopening, the destructor must still be found with the Destructor metaclass,
			// which shows it was saved.
			HostSession.OpenProject(m_folder);
			Assert.Equal("Destructor", ModelAccess.getInstance().FindByName(Name + ".Class1.~Class1").getUniqueName().getMetaclass());
		}

		[Fact]
		public void Paste_refuses_moving_a_class_into_a_class_that_inherits_it()
		{
			ModelAccess model = ModelAccess.getInstance();
			Entity baseClass = model.CreateEntity(m_project, "Class", "Base");
			Entity derived = model.CreateEntity(m_project, "Class", "Derived");
			model.CreateEntity(m_project, "Class", "Other");
			model.CreateLink("Generalization Link", derived, baseClass);
			HostSession.Run("$cut", Name + ".Base");
			// Derived inherits Base, so Base cannot be moved into Derived. The unrelated class
			// Other is accepted, and its parent becomes Derived.
			Assert.Equal("$paste: disabled", HostSession.Run("$paste", Name + ".Derived"));
			HostSession.Run("$cut", Name + ".Other");
			Assert.Equal("$paste: done", HostSession.Run("$paste", Name + ".Derived"));
			Assert.Same(derived, model.FindByName(Name + ".Derived.Other").getParent());
		}

		[Fact]
		public void Synchronize_model_view_menu_selects_the_source_element_at_the_caret()
		{
			string file = Path.Combine(m_folder, "Shapes", "Shape.cs");
			// Menu 807 without a caret position is disabled.
			Assert.Equal("807: disabled", HostSession.Menu(807, null));
			// The position is given as file:offset. The first occurrence of Shape in this text is
			// the class name, so the caret sits on the class declaration.
			Assert.Equal("807: done", HostSession.Menu(807, file + ":" + File.ReadAllText(file).IndexOf("Shape")));
			Element shape = ModelAccess.getInstance().FindByName(Name + ".Demo.Shape");
			Assert.Equal(file, shape.getPropertyValue("$file"));
			Assert.Equal(shape.getUniqueName().getID(), ((IModelTree)ModelViewAccess.GetInstance().ModelViewTree).Selection.Selected);
			// The model tree's selection and the selection scan both yield exactly the element at
			// the caret.
			Assert.Equal(new object[] { shape.getUniqueName().getID() }, CaliberRmTgNet.ModelUtils.ScanSelection().ToArray());
		}

		[Fact]
		public void Every_element_kind_lists_its_actions_and_none_is_offered_where_its_initializer_does_not_name()
		{
			// Adds one of each kind of type, plus a field and a method, so every element kind is
			// listed.
			File.WriteAllText(Path.Combine(m_folder, "Shapes", "Kinds.cs"), "namespace Demo\n{\n    public interface IArea { int Area(); }\n    public struct Point { public int X; }\n"
				+ "    public enum Kind { Round }\n    public delegate void Moved(int x);\n    public class Square : IArea { private int side; public int Area() { return side; } }\n}\n");
			Entity project = HostSession.OpenProject(m_folder);
			ReferenceCollection diagram = project.createChildReferenceCollection("State Diagram", null);
			HostSession.Run("$create_state", diagram.getName());
			HostSession.Run("$create_state", diagram.getName());
			HostSession.Run("$create_transition_link", "State1", "State2");
			// Every element must list every registered action, whether or not it applies.
			int count = ActionsAccess.ActionRegistry.GetAllActions().Count;
			foreach (string element in new[] { null, Name, "Demo", "Demo.IArea", "Demo.Point", "Demo.Kind", "Demo.Moved", "Demo.Square", "Demo.Square.side", "Demo.Square.Area", diagram.getName(), "State1", "Transition" })
			{
				StringWriter listing = new StringWriter();
				// null and the project name are passed as they are; a dotted name such as
				// Demo.IArea gets the project name in front; diagram and state names such as
				// State1 are passed bare.
				HostSession.ListActions(element == null || element == Name ? element : element.Contains(".") ? Name + "." + element : element, listing);
				// Each listed action ends with a newline, so splitting leaves one empty string
				// after the last line, hence the minus one.
				Assert.Equal(count, listing.ToString().Split('\n').Length - 1);
			}
			Assert.Equal("$create_actor: not applicable", HostSession.Run("$create_actor", Name + ".Demo.Square.side"));
			// Actions that do not apply to the named element report "not applicable" rather than
			// running.
			Assert.Equal("$do_route_sel_links: not applicable", HostSession.Run("$do_route_sel_links", Name + ".Demo.Square"));
		}

		[Fact]
		public void Actions_named_from_the_start_run_on_the_diagram_of_their_element()
		{
			ReferenceCollection diagram = m_project.createChildReferenceCollection("State Diagram", null);
			Assert.Equal("$create_state: done", HostSession.Run("$create_state", diagram.getName()));
			Assert.Equal("$create_state: done", HostSession.Run("$create_state", diagram.getName()));
			Assert.Equal("$create_end: done", HostSession.Run("$create_end", diagram.getName()));
			// Each bounds value is "x,y,w,h" and is parsed into a rectangle.
			System.Collections.Generic.List<System.Drawing.Rectangle> placed = diagram.AllReferences.Cast<Reference>().Select(r => r.getPropertyValue("bounds").Split(',').Select(int.Parse).ToArray())
				.Select(b => new System.Drawing.Rectangle(b[0], b[1], b[2], b[3])).ToList();
			Assert.Equal(3, placed.Count);
			// Each rectangle intersects only itself, which shows that the three elements, created
			// without bounds, were placed without overlapping.
			Assert.All(placed, a => Assert.Single(placed, b => a.IntersectsWith(b)));
			Assert.Equal("$create_transition_link: done", HostSession.Run("$create_transition_link", "State1", "State2"));
			// A transition starting at the end state is disabled.
			Assert.Equal("$create_transition_link: disabled", HostSession.Run("$create_transition_link", "EndState1", "State1"));
			Assert.Equal("$hide: Apply answered false", HostSession.Run("$hide", "State2"));
			// $hide reports that Apply answered false, yet State2's reference on the diagram is
			// still marked hidden.
			Assert.Equal("True", diagram.findReference(ModelAccess.getInstance().FindByName("State2").getUniqueName().getID()).getPropertyValue("$hidden"));
			// The transition becomes State1's first child, and it is also placed on the diagram.
			Entity transition = (Entity)((Entity)ModelAccess.getInstance().FindByName("State1")).getChildEntities()[0];
			Assert.NotNull(diagram.findReference(transition.getUniqueName().getID()));
		}

		[Fact]
		public void Start_as_a_new_user_does_the_installers_part_for_the_requirements_report()
		{
			string home = Path.Combine(m_folder, "home");
			// The program runs in a separate Mono process with HOME pointing inside the test
			// folder, so it starts as a user with no settings yet.
			System.Diagnostics.ProcessStartInfo start = new System.Diagnostics.ProcessStartInfo("mono", "\"" + typeof(Program).Assembly.Location + "\" \"" + m_folder + "\"")
				{ UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
			start.EnvironmentVariables["HOME"] = home;
			using (System.Diagnostics.Process program = System.Diagnostics.Process.Start(start))
			{
				// Standard output is read to its end before waiting, so the child is not left
				// blocked on a full pipe while the test waits for it to exit.
				program.StandardOutput.ReadToEnd();
				program.WaitForExit();
			}
			// Exactly one values.xml under the new home may lie on a path containing the vendor
			// folder name.
			string options = Directory.GetFiles(home, "values.xml", SearchOption.AllDirectories).Single(f => f.Contains("examplevendor"));
			// The options file must hold the program's own folder as element text, right after a
			// closing angle bracket.
			Assert.Contains(">" + Path.GetDirectoryName(typeof(Program).Assembly.Location), File.ReadAllText(options));
		}

		[Fact]
		public void Model_support_dialog_takes_support_from_unchecked_projects()
		{
			// The timer ticks every 100 ms on the UI thread while the modal dialog pumps messages.
			// It ignores every form that is not the model support dialog, then stops itself before
			// acting.
			Timer timer = new Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				Form form = Application.OpenForms.Count == 0 ? null : Application.OpenForms[Application.OpenForms.Count - 1];
				if (form == null || form.GetType().Name != "ModelSupportDialog")
					return;
				timer.Stop();
				((CheckedListBox)form.GetType().GetProperty("Projects").GetValue(form, null)).SetItemChecked(0, false);
				form.DialogResult = DialogResult.OK;
			};
			timer.Start();
			Assert.Equal("$model_support_dialog: done", HostSession.Run("$model_support_dialog", null));
			Assert.Equal(1, IdeCoreAccess.ProjectManager.IdeGroup.ProjectCount);
			Assert.Equal(0, IdeCoreAccess.ProjectManager.SupportedGroup.ProjectCount);
			// The project stays in the IDE group but leaves the supported group and the model's
			// projects.
			Assert.DoesNotContain(m_project, ModelAccess.getInstance().Projects.Cast<Entity>());
		}

		[Fact]
		public void Project_lists_its_folders_and_files()
		{
			IIdeProject project = IdeCoreAccess.ProjectManager.IdeGroup.GetProject(Name);
			// Project folders are full paths ending in the directory separator, so the lookup key
			// must end in one too.
			string shapes = Path.Combine(m_folder, "Shapes") + Path.DirectorySeparatorChar;
			Assert.Equal("csharp", project.Language);
			// Only Shapes holds sources, so the project has one folder.
			Assert.Equal(1, project.FolderCount);
			Assert.Equal(shapes, project.FindProjectFolder(shapes).FullName);
			Assert.True(project.Contains(Path.Combine(shapes, "Shape.cs")));
			Assert.False(project.Contains(Path.Combine(m_folder, "Missing.cs")));
		}

		[Fact]
		public void Toolbox_keeps_one_pane_per_diagram()
		{
			ActionContext context = new ActionContext(ActionUseArea.Toolbox);
			context.DiagramMetaclass = "Package Diagram";
			Elrevia.Together.OpenAPI3.Actions.ToolBox.IToolboxManager toolbox = ActionsAccess.ToolboxManager;
			Elrevia.Together.OpenAPI3.Actions.ToolBox.IToolboxPane pane = toolbox.CreatePane(context, "Class");
			Assert.True(toolbox.AddPane(pane));
			// A second pane for the same toolbox context is refused.
			Assert.False(toolbox.AddPane(toolbox.CreatePane(context, "Other")));
			// The first pane can then be found under the name Class Diagram.
			Assert.Same(pane, toolbox.FindPane("Class Diagram"));
			Assert.True(toolbox.RemovePane(pane));
		}

		private string Listing(string element)
		{
			StringWriter listing = new StringWriter();
			HostSession.ListActions(element, listing);
			// Carriage returns are removed so checks can look for an action name followed by a
			// tab, its state and a bare newline.
			return listing.ToString().Replace("\r", "");
		}

		[Fact]
		public void Guarded_and_diagram_creating_actions_are_offered_on_a_project_and_a_namespace_in_the_model_explorer()
		{
			Directory.CreateDirectory(Path.Combine(m_folder, "QA"));
			// The QA folder with a report is present, yet the QA actions are still listed as
			// disabled on the project and on the namespace.
			File.WriteAllText(Path.Combine(m_folder, "QA", "report.xml"), "<audit />");
			foreach (string element in new[] { Name, Name + ".Demo" })
				foreach (string action in new[] { "$qa_audit", "$qa_metric", "$qa_load_audit" })
					Assert.Contains(action + "\tdisabled\n", Listing(element));
			foreach (string action in new[] { "$create_use_case_diagram", "$create_sequence_diagram", "$create_collaboration_diagram" })
				Assert.Contains(action + "\tdisabled\n", Listing(Name));
		}

		[Fact]
		public void Class_diagram_offers_the_diagram_actions_and_draws_an_implementation()
		{
			// Replaces the default source so that Shape implements an interface and the model has
			// an implementation link to show.
			File.WriteAllText(Path.Combine(m_folder, "Shapes", "Shape.cs"), "namespace Demo\n{\n    public interface IShape { }\n    public class Shape : IShape { }\n}\n");
			Entity project = HostSession.OpenProject(m_folder);
			ReferenceCollection diagram = project.createChildReferenceCollection("Class Diagram", null);
			Entity shape = (Entity)ModelAccess.getInstance().FindByName(Name + ".Demo.Shape");
			diagram.addReference((Entity)ModelAccess.getInstance().FindByName(Name + ".Demo.IShape"), null);
			diagram.addReference(shape, null);
			string listing = Listing(diagram.getName());
			foreach (string action in new[] { "$create_note", "$create_object", "$do_full_layout", "$do_route_all_links", "$select_all", "$update_diagram", "$fit_in_window", "$zoom_in" })
				Assert.Contains(action + "\tenabled\n", listing);
			// The implementation link is the only child of Shape with that metaclass.
			Entity implementation = (Entity)shape.getChildEntities().Cast<Element>().Single(e => e.getUniqueName().getMetaclass() == "Implementation Link");
			Elrevia.Together.OpenAPI3.Diagram.IDiagramView view = Elrevia.Together.OpenAPI3.Diagram.DiagramManagerAccess.Manager.openDiagram(diagram.getUniqueName().getID());
			// The opened diagram view draws the link's reference as a link shape, not a node.
			Assert.IsAssignableFrom<Elrevia.Together.OpenAPI3.Diagram.Shape.ILinkShape>(view.DiagramService.getDiagramElement(diagram.findReference(implementation.getUniqueName().getID()).getUniqueName().getID()).Shape);
		}

		[Fact]
		public void Subroutine_is_made_in_a_module_shown_on_a_class_diagram()
		{
			string folder = Path.Combine(m_folder, "Vb");
			Directory.CreateDirectory(folder);
			File.WriteAllText(Path.Combine(folder, "Vb.vbproj"), "<Project />");
			File.WriteAllText(Path.Combine(folder, "Module1.vb"), "Module Module1\n    Sub Main()\n    End Sub\nEnd Module\n");
			// A folder with a .vbproj opens as a VB.NET project whose module is a top-level
			// element.
			Entity project = HostSession.OpenProject(folder);
			Entity module = (Entity)ModelAccess.getInstance().FindByName(project.getName() + ".Module1");
			project.createChildReferenceCollection("Class Diagram", null).addReference(module, null);
			// The module name is given bare. The subroutine is made as Operation1, an Operation
			// whose $issubroutine property is "True".
			Assert.Equal("$create_subroutine: done (" + project.getName() + ".Module1.Operation1)", HostSession.Run("$create_subroutine", "Module1"));
			Element subroutine = ModelAccess.getInstance().FindByName(project.getName() + ".Module1.Operation1");
			Assert.Equal("Operation", subroutine.getUniqueName().getMetaclass());
			Assert.Equal("True", subroutine.getPropertyValue("$issubroutine"));
		}

		[Fact]
		public void Field_function_and_property_are_made_in_a_VB_class()
		{
			string folder = Path.Combine(m_folder, "Vb");
			Directory.CreateDirectory(folder);
			File.WriteAllText(Path.Combine(folder, "Vb.vbproj"), "<Project />");
			File.WriteAllText(Path.Combine(folder, "Plant.vb"), "Public Class Plant\nEnd Class\n");
			HostSession.OpenProject(folder);
			foreach (string action in new[] { "$create_attribute", "$create_operation", "$create_property" })
				Assert.StartsWith(action + ": done", HostSession.Run(action, "Plant"));
			// The three members are written in the order of the actions, each with its default
			// name and Integer type, and the property has empty Get and Set blocks.
			Assert.Equal("Public Class Plant\n    Public Attribute1 As Integer\n    Public Function Operation1() As Integer\n    End Function\n    Public Property Property1 As Integer\n        Get\n        End Get\n        Set(value As Integer)\n        End Set\n    End Property\nEnd Class\n", File.ReadAllText(Path.Combine(folder, "Plant.vb")).Replace("\r", ""));
		}

		[Fact]
		public void Pattern_wizard_behind_the_check_shows_the_patterns_for_the_diagram_the_start_hands()
		{
			ReferenceCollection diagram = m_project.createChildReferenceCollection("Class Diagram", null);
			IAction action = ActionsAccess.ActionRegistry.GetAction("$create_by_pattern");
			ReferenceCollection shown;
			// Subject resolves the diagram name to the element and the diagram it is shown on,
			// which Context then uses to build the action context.
			Element subject = HostSession.Subject(diagram.getName(), out shown);
			IActionContext context = HostSession.Context(action, subject, shown, null);
			// The action reports disabled for this context, yet a wizard built on the same context
			// still fills its pattern tree.
			Assert.Equal("disabled", HostSession.State(action, context));
			using (Form wizard = new Elrevia.Together.DesignPatterns.UI.PatternWizard(context, Elrevia.Together.DesignPatterns.InternalAPI.Registry.PatternCategory.Unused))
				Assert.NotEqual(0, ((TreeView)wizard.GetType().GetField("trvPatterns", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(wizard)).Nodes.Count);
		}

		[Fact]
		public void Action_offered_by_a_dynamic_action_on_a_pattern_runs_its_wizard()
		{
			// A pattern element whose PatternUPID is Observer is what the dynamic participant
			// action in the next command works on.
			Entity pattern = ModelAccess.getInstance().CreateEntity(m_project, "Pattern", "Observer");
			pattern.setPropertyValue("PatternUPID", "Observer");
			string opened = null;
			Timer timer = new Timer { Interval = 100 };
			timer.Tick += delegate
			{
				// The first open form is recorded and cancelled, whatever its type, so the
				// assertion below can name the dialog the action opened.
				Form form = Application.OpenForms.Count == 0 ? null : Application.OpenForms[Application.OpenForms.Count - 1];
				if (form == null)
					return;
				timer.Stop();
				opened = form.GetType().Name;
				form.DialogResult = DialogResult.Cancel;
			};
			timer.Start();
			// The cancelled wizard makes Apply answer false, which is the reply expected here.
			Assert.Equal("$add_participant.Observer.ConcreteObserver: Apply answered false", HostSession.Run("$add_participant.Observer.ConcreteObserver", Name + ".Observer"));
			Assert.Equal("PatternActionWizard", opened);
		}

		[Fact]
		public void Diagram_is_made_behind_the_check_in_a_project_folder_without_a_project_file()
		{
			foreach (string action in new[] { "$create_use_case_diagram", "$create_sequence_diagram" })
				Assert.True(ActionsAccess.ActionRegistry.GetAction(action).Apply(new ActionContext(ActionUseArea.MainMenu, m_project) { Template = ModelAccess.getInstance().createReferenceCollectionTemplate() }));
			// The default package diagram is excluded from the count, so exactly the two new
			// diagrams are counted.
			Assert.Equal(2, m_project.getChildEntities().OfType<ReferenceCollection>().Count(d => d.getUniqueName().getMetaclass() != "Package Diagram"));
		}

		[Fact]
		public void Statement_block_is_made_where_the_start_drops_it_on_an_activation()
		{
			// Here a project file is written, named after the folder, before the sequence diagram
			// is made.
			File.WriteAllText(Path.Combine(m_folder, Path.GetFileName(m_folder) + ".csproj"), "<Project />");
			ActionContext create = new ActionContext(ActionUseArea.MainMenu, m_project) { Template = ModelAccess.getInstance().createReferenceCollectionTemplate() };
			Assert.True(ActionsAccess.ActionRegistry.GetAction("$create_sequence_diagram").Apply(create));
			// The new sequence diagram is the project's last reference collection.
			ReferenceCollection diagram = m_project.getChildEntities().OfType<ReferenceCollection>().Last();
			Elrevia.Together.OpenAPI3.SDA.SdaModel model = Elrevia.Together.OpenAPI3.SDA.SdaModelAccess.Instance.setupModel(diagram);
			Elrevia.Together.OpenAPI3.SDA.SdaObject user = model.Factory.createObject(), cart = model.Factory.createObject();
			// The initial message between the two objects is read back as the model element behind
			// it; its parent is the activation the block is dropped on.
			Entity message = ((Elrevia.Together.DiagramInteraction.SDA.SdaPropertyMapImpl)model.Factory.createInitialMessage(user, cart)).CorrespondingElement;
			Timer timer = new Timer { Interval = 100 };
			timer.Tick += delegate
			{
				Form form = Application.OpenForms.Count == 0 ? null : Application.OpenForms[Application.OpenForms.Count - 1];
				// The timer answers only the statement type chooser, with OK.
				if (form == null || form.GetType().Name != "StatementTypeChooser")
					return;
				timer.Stop();
				form.DialogResult = DialogResult.OK;
			};
			timer.Start();
			Assert.Equal("Activation", message.getParent().getUniqueName().getMetaclass());
			// The activation is named by its numeric id, which Run accepts in place of a full
			// name.
			Assert.Equal("$create_statement_block: done", HostSession.Run("$create_statement_block", message.getParent().getUniqueName().getID().ToString()));
			// Exactly one Conditional Block reference appears on the diagram after the drop.
			Assert.NotNull(diagram.AllReferences.Cast<Reference>().SingleOrDefault(r => r.getUniqueName().getMetaclass() == "Conditional Block"));
		}

		[Fact]
		public void Start_runs_a_command_on_the_model_as_one_undoable_command()
		{
			// Reads the IDE stub's undo context behind its automation proxy, to count how many
			// times it is closed.
			Elrevia.Stubs.DTE.DteUndoContext context = (Elrevia.Stubs.DTE.DteUndoContext)Elrevia.Stubs.DTE.AutomationProxy.Target(HostSession.Dte.View.UndoContext);
			int closed = context.Closed;
			HostSession.Run("$create_class", Name);
			// One command from the start closes the IDE undo context exactly once, so the whole
			// command is one undo step.
			Assert.Equal(closed + 1, context.Closed);
		}

		[Fact]
		public void Caret_offset_that_is_no_number_or_lies_outside_the_file_is_refused()
		{
			string file = Path.Combine(m_folder, "Shapes", "Shape.cs");
			// A caret position that is not a number is rejected with an ArgumentException naming
			// the file and the text after the colon.
			Assert.Equal("No offset in " + file + ":abc", Assert.Throws<ArgumentException>(() => HostSession.Menu(807, file + ":abc")).Message);
			// An offset past the end of the file is rejected with the offset and the file named in
			// the message.
			Assert.Equal("Offset 99999 lies outside " + file, Assert.Throws<ArgumentException>(() => HostSession.Menu(807, file + ":99999")).Message);
		}

		/// <summary>
		/// Minimal undoable command that runs a test-supplied body and declares no undo contexts of
		/// its own.
		/// </summary>
		private class Command : IUndoableCommand
		{
			public Action Body;
			public string Description { get { return "edit"; } }
			public void Execute() { Body(); }
			public Elrevia.Together.OpenAPI3.Undo.IUndoContext[] GetUndoContexts() { return null; }
		}

		[Fact]
		public void Undo_service_wraps_a_command_in_an_ide_undo_context_unless_one_is_open()
		{
			IUndoService undo = (IUndoService)ServiceProvider.Instance.GetService(typeof(IUndoService));
			Elrevia.Stubs.DTE.DteUndoContext context = (Elrevia.Stubs.DTE.DteUndoContext)Elrevia.Stubs.DTE.AutomationProxy.Target(HostSession.Dte.View.UndoContext);
			int closed = context.Closed;
			bool openInside = false;
			// With no IDE undo context open, the service opens one around the command, which the
			// body sees as IsOpen. It then closes it once.
			undo.Execute(new Command { Body = delegate { openInside = context.IsOpen; } });
			Assert.True(openInside);
			Assert.Equal(closed + 1, context.Closed);
			// With an outer context already open, the service runs the command inside it, leaving
			// it open, so the test closes it itself.
			context.Open("outside", false);
			undo.Execute(new Command { Body = delegate { } });
			Assert.True(context.IsOpen);
			context.Close();
		}
	}
}
