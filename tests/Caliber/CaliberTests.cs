/*
 * Drives the requirements pane of the CaliberRM integration inside a started host session, on a
 * project in a fresh temporary folder. The server factory reads its data from a sample XML file.
 * The constructor logs in by filling the login pane's boxes and executing the login command. Each
 * test then selects model elements and tree nodes, runs pane commands through menu items as the
 * menu runs them, and checks model links, server traces and the pane's trees. Dispose disconnects,
 * closes the project, restores the working directory and deletes the folder, in that order.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using CaliberRmTgNet;
using Elrevia.Stubs.Host;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.ModuleManager;
using Elrevia.Together.OpenAPI3.ModelView;
using Starbase.CaliberRM.Interop;
using Xunit;

namespace Elrevia.Together.Tests.Caliber
{
	/// <summary>
	/// The requirements pane against the stand-in server (stubs/CaliberRM/sample.xml), from behind
	/// the licence check: logged in through the pane's login command, each job run as its menu runs it.
	/// </summary>
	[Collection("Start")]
	public class CaliberTests : IDisposable
	{
		/// <summary>
		/// A Guid in "N" format, 32 hex digits, gives each test instance its own folder.
		/// </summary>
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "caliber-" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// Captured before the session starts so Dispose can put the working directory back.
		/// </summary>
		private readonly string m_directory = Directory.GetCurrentDirectory();
		private readonly Entity m_project;
		private readonly CaliberRmTgNet.Control m_control;

		public CaliberTests()
		{
			Directory.CreateDirectory(m_folder);
			// The host must be started before a project can be opened on the folder.
			HostSession.Start();
			m_project = HostSession.OpenProject(m_folder);
			DteService.Instance().Dte(HostSession.Dte.View);
			// The path is relative to the test binary directory, four levels up to the
			// repository's stubs.
			CaliberServerFactoryClass.DataFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/CaliberRM/sample.xml");
			// These two settings name the project and baseline that the tests' node lookups and
			// GetBaselineRequirements("Shop", "Current Baseline") expect.
			Config.GetInstance().SetProperty("LastProjectName", "Shop");
			Config.GetInstance().SetProperty("LastBaselineName", "Current Baseline");
			// All filters are turned off so the tree holds every requirement until a test picks a
			// filter.
			FilterRegistry.GetInstance().DisableAllFilters();

			// The same control goes to the shared access point and the field, so the commands and
			// the tests see one instance.
			CaliberControlAccess.Instance.Control = m_control = new CaliberRmTgNet.Control();
			m_control.LoginPane.Controls.Find("ServerNameEdt", true)[0].Text = "localhost";
			m_control.LoginPane.Controls.Find("UserNameEdt", true)[0].Text = "alice";
			m_control.LoginPane.Controls.Find("PasswordEdt", true)[0].Text = "secret";
			new LoginCommand("", m_control).Execute(new PaneContext());
		}

		public void Dispose()
		{
			// Disconnecting comes first while the session and project still exist.
			CaliberClient.GetInstance().Disconnect();
			HostSession.CloseProject();
			Directory.SetCurrentDirectory(m_directory);
			Directory.Delete(m_folder, true);
		}

		/// <summary>
		/// Read anew on each use, because logging out and in again replaces the requirements pane.
		/// </summary>
		private RequirementPane Pane { get { return m_control.RequirementsPane; } }

		/// <summary>
		/// Creates the entity under the parent and sets its $metaclass property explicitly to the
		/// same metaclass.
		/// </summary>
		private Entity Element(Entity parent, string metaclass, string name)
		{
			Entity e = ModelAccess.getInstance().CreateEntity(parent, metaclass, name);
			e.setPropertyValue("$metaclass", metaclass);
			return e;
		}

		/// <summary>Selects the element in the model explorer, the platform's selection.</summary>
		private void Select(Entity element)
		{
			((IModelTree)ModelViewAccess.GetInstance().ModelViewTree).Selection.SetSelection(element.getUniqueName().getID());
			// Refreshing makes the selected-elements tree show the new selection before a command
			// reads it.
			Pane.GetSelectedElemsTree().Refresh(true);
		}

		/// <summary>
		/// Returns the first node, in depth-first pre-order, whose text starts with the prefix, or
		/// null if none does. Because this is a prefix match, "Pay" also finds "Pay - UC101".
		/// </summary>
		private static TreeNode Find(TreeView tree, string text)
		{
			foreach (TreeNode node in All(tree.Nodes))
				if (node.Text.StartsWith(text))
					return node;
			return null;
		}

		/// <summary>
		/// Flattens the tree recursively with each node placed before its descendants, which is the
		/// order Find relies on.
		/// </summary>
		private static ArrayList All(TreeNodeCollection nodes)
		{
			ArrayList list = new ArrayList();
			foreach (TreeNode node in nodes)
			{
				list.Add(node);
				list.AddRange(All(node.Nodes));
			}
			return list;
		}

		private void Run(CommandBase command, TreeView view, TreeNode node)
		{
			// The command acts on the view's selected node, so it is set before executing.
			view.SelectedNode = node;
			new CommandMenuItem(command, null).Execute(new PaneContext(Pane));
		}

		/// <summary>The requirement's traces to model elements whose description starts so (the server keeps earlier tests' traces).</summary>
		private static IEnumerable IntegrationTraces(int reqId, string element)
		{
			ArrayList traces = new ArrayList();
			// The trailing space in callers' prefixes such as "Class: Order " keeps "Class:
			// Orders" from matching.
			foreach (trace t in CaliberClient.GetInstance().GetSession().getRequirement(reqId).TracesTo)
				if (t.ToObject is IntegrationObject && ((IntegrationObject)t.ToObject).IntegrationContextID.StartsWith(element))
					traces.Add(((IntegrationObject)t.ToObject).IntegrationContextID);
			return traces;
		}

		[Fact]
		public void LoginShowsTheProjectsBaselinesAndRequirementTree()
		{
			Assert.NotNull(Pane);
			Assert.Equal(new[] { "Shop", "Library" }, CaliberClient.GetInstance().GetProjectNames());
			Assert.Equal(new[] { "Current Baseline", "Release 1" }, CaliberClient.GetInstance().GetBaselineNames("Shop"));
			RequirementTreeView tree = Pane.CreateTraceCommand();
			// The sample's hierarchy is baseline, then requirement type, then parent requirement
			// "Order goods", then Pay.
			TreeNode pay = Find(tree, "Pay - UC101");
			Assert.Equal("Order goods - UC100", pay.Parent.Text);
			Assert.IsType<RequirementTypeNode>(pay.Parent.Parent);
			Assert.IsType<BaselineNode>(pay.Parent.Parent.Parent);
		}

		[Fact]
		public void ContextMenuOffersThePaneCommandsAndProjects()
		{
			ContextMenu menu = new ContextMenu();
			new ContextMenuBuilder(Pane).BuildMenu(menu, new PaneContext(Pane), null);
			System.Collections.Generic.List<string> texts = new System.Collections.Generic.List<string>();
			foreach (MenuItem item in menu.MenuItems)
				texts.Add(item.Text);
			Assert.Contains("Link Elements to Requirement", texts);
			Assert.Contains("Refresh", texts);
			Assert.Contains("Shop", texts);
		}

		[Fact]
		public void LinkAnElementToARequirementThenRemoveTheLink()
		{
			// The element must be selected before the link command runs, since the command links
			// the platform's selection to the chosen requirement.
			Entity order = Element(m_project, "Class", "Order");
			Select(order);
			Run(new LinkElementsToRequirementCommand("", Pane), Pane.CreateTraceCommand(), Find(Pane.CreateTraceCommand(), "Track delivery"));

			// 102 is the number of "Track delivery" in the sample, and the traces below are read
			// from the same requirement.
			RequirementId id = new RequirementId("localhost", 102);
			Assert.Equal(new[] { order.getUniqueName().getID() }, ModelReqAccess.GetInstance().GetReqElements(id));
			Assert.Single(IntegrationTraces(102, "Class: Order "));
			Assert.Equal(7, Find(Pane.CreateTraceCommand(), "Track delivery").ImageIndex);
			TreeNode linked = Find(Pane.GetSelectedElemsTree(), "Track delivery");
			Assert.Same(order, ((ElementTreeNode)linked.Parent).ModelElement());

			// The link is removed from the selected-elements tree's node, where the linked
			// requirement sits under its element node.
			Run(new RemoveRequirementCommand("", Pane), Pane.GetSelectedElemsTree(), linked);
			Assert.Empty(ModelReqAccess.GetInstance().GetReqElements(id));
			Assert.Empty(IntegrationTraces(102, "Class: Order "));
		}

		[Fact]
		public void RemovingOneLinkKeepsTheElementsOtherLinks()
		{
			Entity order = Element(m_project, "Class", "Basket");
			Select(order);
			foreach (string req in new[] { "Open the shop", "Pay" })
				Run(new LinkElementsToRequirementCommand("", Pane), Pane.CreateTraceCommand(), Find(Pane.CreateTraceCommand(), req));
			Run(new RemoveRequirementCommand("", Pane), Pane.GetSelectedElemsTree(), Find(Pane.GetSelectedElemsTree(), "Open the shop"));
			ModelRequirementInfo[] left = ModelReqAccess.GetInstance().GetElemRequirements(order);
			// Only Pay, number 101, remains after "Open the shop" is removed.
			Assert.Equal(101, Assert.Single(left).ReqId.Id);
		}

		/// <summary>The module's model performers, registered as its start does behind the licence check; the element linked to "Track delivery".</summary>
		private Entity LinkedWithPerformers(string name)
		{
			// Startup and Load register the module's model performers, which react to an element's
			// delete and rename.
			CaliberModule module = new CaliberModule();
			module.Startup();
			ModuleManagerAccess.Manager.Load(module);
			Entity element = Element(m_project, "Class", name);
			Select(element);
			Run(new LinkElementsToRequirementCommand("", Pane), Pane.CreateTraceCommand(), Find(Pane.CreateTraceCommand(), "Track delivery"));
			return element;
		}

		[Fact]
		public void DeletingALinkedElementRemovesItsServerTrace()
		{
			// Deleting the element must make the performers remove its trace from requirement 102
			// on the server.
			LinkedWithPerformers("Parcel").delete();
			Assert.Empty(IntegrationTraces(102, "Class: Parcel "));
		}

		[Fact]
		public void RenamingALinkedElementKeepsItsLinksAndShowsTheNewName()
		{
			Entity renamed = LinkedWithPerformers("Cart");
			renamed.setPropertyValue("$name", "Trolley");
			Assert.NotNull(Find(Pane.GetSelectedElemsTree(), "Trolley"));
			Assert.Single(ModelReqAccess.GetInstance().GetElemRequirements(renamed));
			// The server trace keeps the old "Class: Cart " context while the pane shows the new
			// name.
			Assert.Single(IntegrationTraces(102, "Class: Cart "));
		}

		[Fact]
		public void CreateRequirementsFromUseCases()
		{
			Entity useCase = Element(m_project, "Use Case", "Return goods");
			useCase.setPropertyValue("$explanation", "The customer sends goods back.");
			Select(useCase);
			// Run on the "Use Case Requirements" node, the command creates a requirement on the
			// server from the selected use case.
			Run(new CreateReqOnServerCommand("", Pane), Pane.CreateTraceCommand(), Find(Pane.CreateTraceCommand(), "Use Case Requirements"));

			Requirement created = null;
			// If several requirements share the name, the last one listed wins.
			foreach (Requirement r in CaliberClient.GetInstance().GetBaselineRequirements("Shop", "Current Baseline"))
				if (r.Name == "Return goods")
					created = r;
			Assert.NotNull(created);
			Assert.Equal("The customer sends goods back.", created.Description.Text);
			Assert.Equal("UC", created.RequirementType.Tag);
			Assert.Equal(created.ID.IDNumber, Assert.Single(ModelReqAccess.GetInstance().GetElemRequirements(useCase)).ReqId.Id);
		}

		[Fact]
		public void CreateUseCaseDiagramFromARequirementHierarchy()
		{
			// The project entity is given the Project metaclass so the command can take it as the
			// selection.
			m_project.setPropertyValue("$metaclass", "Project");
			Select(m_project);
			Run(new CreateUseCaseDiagramCommand("", Pane), Pane.CreateTraceCommand(), Find(Pane.CreateTraceCommand(), "Order goods"));

			foreach (string name in new[] { "Order goods", "Pay", "Track delivery" })
				Assert.Equal("Use Case", ModelAccess.getInstance().FindByName(name).getUniqueName().getMetaclass());
		}

		[Fact]
		public void ReportOfAnElementListsItsRequirements()
		{
			// A name with '#', '/' and '?', which the element's link escapes, reads as named.
			Select(Element(m_project, "Use Case", "Refund? now #1 / all"));
			Run(new CreateReqOnServerCommand("", Pane), Pane.CreateTraceCommand(), Find(Pane.CreateTraceCommand(), "Use Case Requirements"));
			Entity invoice = Element(m_project, "Class", "Invoice");
			Select(invoice);
			Run(new LinkElementsToRequirementCommand("", Pane), Pane.CreateTraceCommand(), Find(Pane.CreateTraceCommand(), "Pay"));
			// The server appends " - UC" and a number to the created requirement's name; only the
			// prefix is matched.
			Run(new LinkElementsToRequirementCommand("", Pane), Pane.CreateTraceCommand(), Find(Pane.CreateTraceCommand(), "Refund? now #1 / all - UC"));
			string output = Path.Combine(m_folder, "report");
			Directory.CreateDirectory(output);
			Config.GetInstance().SetProperty("InstallDir", AppDomain.CurrentDomain.BaseDirectory);
			// Run does not return while the report dialog is open. This timer, ticking on the UI
			// message loop every 100 ms, waits for a GenReportDialog to appear. It then stops
			// itself, sets the output folder, clears the launcher box and clicks OK.
			Timer ok = new Timer { Interval = 100 };
			ok.Tick += delegate
			{
				Form dialog = null;
				foreach (Form form in Application.OpenForms)
					dialog = form is GenReportDialog ? form : dialog;
				if (dialog == null)
					return;
				ok.Stop();
				dialog.Controls.Find("outputDirTextBox", true)[0].Text = output;
				((CheckBox)dialog.Controls.Find("launcherCheckBox", true)[0]).Checked = false;
				((Button)dialog.Controls.Find("okButon", true)[0]).PerformClick();
			};
			ok.Start();
			Run(new GenerateReportCommand("", Pane), Pane.GetSelectedElemsTree(), Find(Pane.GetSelectedElemsTree(), "Invoice"));
			// The report writes one page per element, named after it.
			string page = File.ReadAllText(Path.Combine(output, "Invoice.html"));
			Assert.Contains("Pay (Shop #101)", page);
			// The number given to the created requirement is not fixed, so only the text before it
			// is checked.
			Assert.Contains("Refund? now #1 / all (Shop #", page);
		}

		[Fact]
		public void ShowPaneActionShowsThePaneWindowTheStartCreated()
		{
			// Start creates the pane window hidden; running the show-pane action is what makes it
			// visible.
			new CaliberModule().Start();
			EnvDTE.Window window = ActiveWindowHolder.Instance().ActiveWindow;
			Assert.False(window.Visible);
			Assert.Equal("$caliber_intagration_pane: done", HostSession.Run("$caliber_intagration_pane", null));
			Assert.True(window.Visible);
			Assert.Equal("Requirements", window.Caption);
			Assert.Same(CaliberControlAccess.Instance.Control, window.Object);
			// Hidden again so the shared host session starts the next test in the same state.
			window.Visible = false;
		}

		[Fact]
		public void WrongPasswordKeepsTheLoginPane()
		{
			CaliberRmTgNet.Control control = new CaliberRmTgNet.Control();
			control.LoginPane.Controls.Find("ServerNameEdt", true)[0].Text = "localhost";
			control.LoginPane.Controls.Find("UserNameEdt", true)[0].Text = "alice";
			control.LoginPane.Controls.Find("PasswordEdt", true)[0].Text = "wrong";
			// ExecuteImpl is called directly so the login failure reaches the test as an exception
			// whose message names InvalidLoginException.
			Assert.Contains("InvalidLoginException", Assert.ThrowsAny<Exception>(() => new LoginCommand("", control).ExecuteImpl(new PaneContext())).Message);
			Assert.Null(control.RequirementsPane);
			// A failed login leaves the login pane up with its password box emptied.
			Assert.Equal("", control.LoginPane.GetPassword());
		}

		/// <summary>Logging out and in again: the pane each switch drops is released, its timer stopped.</summary>
		[Fact]
		public void LoggingOutAndInAgainReleasesThePanesLeft()
		{
			RequirementPane requirements = Pane;
			// Logout disposes the requirements pane it drops, and a later login disposes the login
			// pane.
			new LogoutCommand("", m_control).ExecuteImpl(new PaneContext());
			Assert.True(requirements.IsDisposed);
			LoginPane login = m_control.LoginPane;
			login.Controls.Find("PasswordEdt", true)[0].Text = "secret";
			new LoginCommand("", m_control).ExecuteImpl(new PaneContext());
			Assert.True(login.IsDisposed);
			Assert.NotNull(Find(Pane.CreateTraceCommand(), "Pay - UC101"));
		}

		/// <summary>The exclude option naming the Project metaclass, which is always excluded, as the filter reads it at its start: a class is still linked.</summary>
		[Fact]
		public void AnExcludeOptionNamingTheProjectMetaclassStillLetsAClassBeLinked()
		{
			// The filter reads this option when its type initializer runs. Invoking the
			// initializer again makes it read the new value, and the finally block clears the
			// option and re-runs the initializer for later tests.
			Config.GetInstance().SetProperty("ExcludeMetaclasses", "Project;Note");
			try
			{
				typeof(MetaclassFilter).TypeInitializer.Invoke(null, null);
				Entity ledger = Element(m_project, "Class", "Ledger");
				Select(ledger);
				Run(new LinkElementsToRequirementCommand("", Pane), Pane.CreateTraceCommand(), Find(Pane.CreateTraceCommand(), "Track delivery"));
				Assert.Single(ModelReqAccess.GetInstance().GetElemRequirements(ledger));
			}
			finally
			{
				Config.GetInstance().SetProperty("ExcludeMetaclasses", null);
				typeof(MetaclassFilter).TypeInitializer.Invoke(null, null);
			}
		}

		/// <summary>
		/// Returns the item whose text matches exactly, or null if none does.
		/// </summary>
		private static MenuItem Item(Menu.MenuItemCollection items, string text)
		{
			foreach (MenuItem item in items)
				if (item.Text == text)
					return item;
			return null;
		}

		/// <summary>Clicks the option the pane's context menu offers under the filter's title.</summary>
		private void PickFilterOption(string filter, string option)
		{
			ContextMenu menu = new ContextMenu();
			new ContextMenuBuilder(Pane).BuildMenu(menu, new PaneContext(Pane), null);
			// A filter title missing from the menu fails here with a null reference. A missing
			// option fails the next assertion, whose message names it.
			MenuItem item = Item(Item(menu.MenuItems, filter).MenuItems, option);
			Assert.True(item != null, filter + " offers no " + option);
			((CommandMenuItem)item).Execute(new PaneContext(Pane));
		}

		/// <summary>The owner and responsible user filters offer the users by name and keep the requirements that user owns or answers for.</summary>
		[Fact]
		public void UserFiltersHideOtherUsersRequirementsUntilFiltersAreOff()
		{
			// The tree is fetched once; the filters change which nodes this same view holds.
			RequirementTreeView tree = Pane.CreateTraceCommand();
			PickFilterOption("Owner", "Alice Archer");
			Assert.NotNull(Find(tree, "Track delivery"));
			// Find's prefix match means Pay and any requirement whose name starts with "Pay" must
			// all be gone.
			Assert.Null(Find(tree, "Pay"));

			// Turning all filters off must bring Pay back before the second filter is tried.
			new CommandMenuItem(new AllFiltersOffCommand("", Pane), null).Execute(new PaneContext(Pane));
			Assert.NotNull(Find(tree, "Pay"));

			PickFilterOption("Responsible User", "Alice Archer");
			Assert.NotNull(Find(tree, "Order goods"));
			Assert.Null(Find(tree, "Pay"));
			Assert.Null(Find(tree, "Open the shop"));
		}
	}
}
