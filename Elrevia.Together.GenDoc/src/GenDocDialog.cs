/*
 * Collects documentation-generation settings in a modal dialog and writes them into a
 * GenDocOptioner that the caller reads through optioner(). The constructor picks a starting scope
 * from the kind of context element, resolves an initial root entity and loads the saved options
 * into the controls. Each edit of the output path re-validates it and turns the OK button on or
 * off. OK runs runGenerator, which confirms creating or wiping the folder, resolves the root for
 * the chosen scope and fills the optioner with paths and flags. The dialog closes only when
 * runGenerator reaches its end.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Elrevia.Together.OpenAPI3.Commands;
using Elrevia.Together.OpenAPI3.Config;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Model;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Utils;
using Elrevia.Together.InternalAPI.IDEInterop;
using Elrevia.Together.InternalAPI.Diagnostics;
using Elrevia.Together.OpenAPI3.IDECore;
using Elrevia.Together.OpenAPI3.IDECore.Project;
using Elrevia.Together.GenDoc.Util;

namespace Elrevia.Together.GenDoc
{
	public partial class GenDocDialog : System.Windows.Forms.Form
	{

		/// <summary>
		/// Process identifier that DocCommand uses to start and finish the model optimizer session.
		/// </summary>
		internal static String GENDOC_PROCESS_ID = "genDoc";

		/// <summary>
		/// Both Enter (AcceptButton) and this button run runGenerator, and validate switches its
		/// Enabled state on every edit of the output path.
		/// </summary>
		private System.Windows.Forms.Button okButon;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Button helpButton;

		private System.Windows.Forms.GroupBox scopeGroupBox;
		private System.Windows.Forms.GroupBox optionsGroupBox;

		/// <summary>
		/// All four sit in scopeGroupBox, so checking one clears the others; HandleScopeSelection
		/// reads them back in order when OK is pressed.
		/// </summary>
		private System.Windows.Forms.RadioButton scopeCurrent;
		private System.Windows.Forms.RadioButton scopeCurrentWithSubpackages;
		private System.Windows.Forms.RadioButton scopeDiagram;
		private System.Windows.Forms.RadioButton scopeAll;

		/// <summary>
		/// Its TextChanged event is wired to validate, so any change here, including one made in
		/// code, re-checks the path.
		/// </summary>
		private System.Windows.Forms.TextBox outputDirTextBox;
		private System.Windows.Forms.Label outputDirLabel;

		private System.ComponentModel.Container components = null;
		/// <summary>
		/// These three start checked in the designer, and the constructor then overwrites them with
		/// the saved options.
		/// </summary>
		private System.Windows.Forms.CheckBox imageCheckBox;
		private System.Windows.Forms.CheckBox navigationCheckBox;
		private System.Windows.Forms.CheckBox launcherCheckBox;

		///////////////////////////////////////////////////////////
		// REAL MEMMBERS
		///////////////////////////////////////////////////////////

		Entity myContextElement;
		private System.Windows.Forms.Button browse;

		/// <summary>
		/// Holds the options read at construction and overwritten by runGenerator; stays null if
		/// building the GenDocOptioner or its root throws.
		/// </summary>
		private Elrevia.Together.GenDoc.GenDocOptioner myOptioner;
		/// <summary>
		/// Callers should read this after the dialog closes with OK; runGenerator fills in paths,
		/// scope, root and flags only on that path.
		/// </summary>
		public GenDocOptioner optioner()
		{
			return myOptioner;
		}

		private GenDocTracer _myTracer;
		/// <summary>
		/// Created on first use, so the constructor's catch block can trace even though nothing
		/// else has touched it yet.
		/// </summary>
		private GenDocTracer myTracer
		{
			get
			{
				if (_myTracer == null)
				{
					_myTracer = new GenDocTracer();
				}
				return _myTracer;
			}
		}

		/// <summary>
		/// Hands out the same tracer the dialog writes to, creating it if nothing has traced yet.
		/// </summary>
		public GenDocTracer tracer()
		{
			return myTracer;
		}

		/// <summary>
		/// contextElement decides the starting scope and is kept for root lookups both here and in
		/// runGenerator.
		/// </summary>
		public GenDocDialog( Entity contextElement)
		{
			// Runs before InitializeComponent, which loads every caption and layout value through
			// the ResourceManager.
			IdeService.Instance.InitLocale();

			this.myContextElement = contextElement;


			// Diagram context starts on diagram scope, project context on the whole project,
			// anything else on the current package; the with-subpackages option never starts
			// selected.
			if (MetaInfoResolver.isDigram(contextElement))
			{
				startScope = GenDocOptioner.SCOPE_DIAGRAM;
			}
			else if (MetaInfoResolver.isProject(contextElement))
			{
				startScope = GenDocOptioner.SCOPE_ALL;
			}
			else
			{
				startScope = GenDocOptioner.SCOPE_CURRENT;
			}

			//
			// The InitializeComponent() call is required for Windows Form Designer support.
			//
			InitializeComponent();

			///////////////////////////////////////////////////////////
			// REAL INITTIALIZATIONS
			///////////////////////////////////////////////////////////

			scopeDiagram.Enabled = testActiveDiagram(contextElement);

			// startScope must already be set here, since it decides which radio button starts
			// checked.
			this.scopeAll.Checked = (GenDocOptioner.SCOPE_ALL == startScope);
			// Setting Checked to false never unchecks a sibling, so these four assignments can run
			// in any order and leave only the button matching startScope checked.
			this.scopeCurrentWithSubpackages.Checked = (GenDocOptioner.SCOPE_CURRENT_WITH_SUBPACKAGE == startScope);
			this.scopeDiagram.Checked = (GenDocOptioner.SCOPE_DIAGRAM == startScope);
			this.scopeCurrent.Checked = (GenDocOptioner.SCOPE_CURRENT == startScope);

			try
			{
				// The root for the start scope is computed eagerly; if that lookup or the
				// optioner's constructor throws, the catch below leaves myOptioner null.
				myOptioner = new GenDocOptioner( HandleContextForRoot( myContextElement, startScope));

				// The saved values replace the designer defaults.
				launcherCheckBox.Checked = myOptioner.LaunchViewer;
				imageCheckBox.Checked = myOptioner.GenerateImages;
				navigationCheckBox.Checked = myOptioner.Navigation;
				// With no saved folder, the default is the project root plus out\doc, e.g.
				// C:\proj\ becomes C:\proj\out\doc.
				if (myOptioner.OutputFolder == null || myOptioner.OutputFolder.Length <= 0)
				{
					// getRootFolder finds the project folder, and fixDirectoryString drops a
					// trailing separator before out\doc is appended.
					myOptioner.OutputFolder = fixDirectoryString( getRootFolder()) + "\\out\\doc";
				}
				// Setting Text raises TextChanged, so validate runs here and sets the OK button's
				// starting state.
				this.outputDirTextBox.Text = myOptioner.OutputFolder;

			}
			catch(Exception)
			{
				// On any failure the controls keep their designer defaults, with all three check
				// boxes checked.
				myTracer.traceException( "gendoc_options_init_error");
			}

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Designer-generated setup reads nearly every property from the form's resources and wires
		/// four handlers: OK to runGenerator, Help to OnBtnHelpClick, Browse to browseButtonClick,
		/// and text changes to validate.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(GenDocDialog));
			this.okButon = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.helpButton = new System.Windows.Forms.Button();
			this.scopeGroupBox = new System.Windows.Forms.GroupBox();
			this.scopeAll = new System.Windows.Forms.RadioButton();
			this.scopeCurrentWithSubpackages = new System.Windows.Forms.RadioButton();
			this.scopeDiagram = new System.Windows.Forms.RadioButton();
			this.scopeCurrent = new System.Windows.Forms.RadioButton();
			this.optionsGroupBox = new System.Windows.Forms.GroupBox();
			this.browse = new System.Windows.Forms.Button();
			this.launcherCheckBox = new System.Windows.Forms.CheckBox();
			this.navigationCheckBox = new System.Windows.Forms.CheckBox();
			this.imageCheckBox = new System.Windows.Forms.CheckBox();
			this.outputDirLabel = new System.Windows.Forms.Label();
			this.outputDirTextBox = new System.Windows.Forms.TextBox();
			this.scopeGroupBox.SuspendLayout();
			this.optionsGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// okButon
			// 
			this.okButon.AccessibleDescription = resources.GetString("okButon.AccessibleDescription");
			this.okButon.AccessibleName = resources.GetString("okButon.AccessibleName");
			this.okButon.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("okButon.Anchor")));
			this.okButon.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("okButon.BackgroundImage")));
			this.okButon.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButon.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("okButon.Dock")));
			this.okButon.Enabled = ((bool)(resources.GetObject("okButon.Enabled")));
			this.okButon.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("okButon.FlatStyle")));
			this.okButon.Font = ((System.Drawing.Font)(resources.GetObject("okButon.Font")));
			this.okButon.Image = ((System.Drawing.Image)(resources.GetObject("okButon.Image")));
			this.okButon.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("okButon.ImageAlign")));
			this.okButon.ImageIndex = ((int)(resources.GetObject("okButon.ImageIndex")));
			this.okButon.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("okButon.ImeMode")));
			this.okButon.Location = ((System.Drawing.Point)(resources.GetObject("okButon.Location")));
			this.okButon.Name = "okButon";
			this.okButon.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("okButon.RightToLeft")));
			this.okButon.Size = ((System.Drawing.Size)(resources.GetObject("okButon.Size")));
			this.okButon.TabIndex = ((int)(resources.GetObject("okButon.TabIndex")));
			this.okButon.Text = resources.GetString("okButon.Text");
			this.okButon.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("okButon.TextAlign")));
			this.okButon.Visible = ((bool)(resources.GetObject("okButon.Visible")));
			this.okButon.Click += new System.EventHandler(this.runGenerator);
			// 
			// cancelButton
			// 
			this.cancelButton.AccessibleDescription = resources.GetString("cancelButton.AccessibleDescription");
			this.cancelButton.AccessibleName = resources.GetString("cancelButton.AccessibleName");
			this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cancelButton.Anchor")));
			this.cancelButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cancelButton.BackgroundImage")));
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cancelButton.Dock")));
			this.cancelButton.Enabled = ((bool)(resources.GetObject("cancelButton.Enabled")));
			this.cancelButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("cancelButton.FlatStyle")));
			this.cancelButton.Font = ((System.Drawing.Font)(resources.GetObject("cancelButton.Font")));
			this.cancelButton.Image = ((System.Drawing.Image)(resources.GetObject("cancelButton.Image")));
			this.cancelButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("cancelButton.ImageAlign")));
			this.cancelButton.ImageIndex = ((int)(resources.GetObject("cancelButton.ImageIndex")));
			this.cancelButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cancelButton.ImeMode")));
			this.cancelButton.Location = ((System.Drawing.Point)(resources.GetObject("cancelButton.Location")));
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cancelButton.RightToLeft")));
			this.cancelButton.Size = ((System.Drawing.Size)(resources.GetObject("cancelButton.Size")));
			this.cancelButton.TabIndex = ((int)(resources.GetObject("cancelButton.TabIndex")));
			this.cancelButton.Text = resources.GetString("cancelButton.Text");
			this.cancelButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("cancelButton.TextAlign")));
			this.cancelButton.Visible = ((bool)(resources.GetObject("cancelButton.Visible")));
			// 
			// helpButton
			// 
			this.helpButton.AccessibleDescription = resources.GetString("helpButton.AccessibleDescription");
			this.helpButton.AccessibleName = resources.GetString("helpButton.AccessibleName");
			this.helpButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("helpButton.Anchor")));
			this.helpButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("helpButton.BackgroundImage")));
			this.helpButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("helpButton.Dock")));
			this.helpButton.Enabled = ((bool)(resources.GetObject("helpButton.Enabled")));
			this.helpButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("helpButton.FlatStyle")));
			this.helpButton.Font = ((System.Drawing.Font)(resources.GetObject("helpButton.Font")));
			this.helpButton.Image = ((System.Drawing.Image)(resources.GetObject("helpButton.Image")));
			this.helpButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("helpButton.ImageAlign")));
			this.helpButton.ImageIndex = ((int)(resources.GetObject("helpButton.ImageIndex")));
			this.helpButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("helpButton.ImeMode")));
			this.helpButton.Location = ((System.Drawing.Point)(resources.GetObject("helpButton.Location")));
			this.helpButton.Name = "helpButton";
			this.helpButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("helpButton.RightToLeft")));
			this.helpButton.Size = ((System.Drawing.Size)(resources.GetObject("helpButton.Size")));
			this.helpButton.TabIndex = ((int)(resources.GetObject("helpButton.TabIndex")));
			this.helpButton.Text = resources.GetString("helpButton.Text");
			this.helpButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("helpButton.TextAlign")));
			this.helpButton.Visible = ((bool)(resources.GetObject("helpButton.Visible")));
			this.helpButton.Click += new System.EventHandler(this.OnBtnHelpClick);
			// 
			// scopeGroupBox
			// 
			this.scopeGroupBox.AccessibleDescription = resources.GetString("scopeGroupBox.AccessibleDescription");
			this.scopeGroupBox.AccessibleName = resources.GetString("scopeGroupBox.AccessibleName");
			this.scopeGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("scopeGroupBox.Anchor")));
			this.scopeGroupBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("scopeGroupBox.BackgroundImage")));
			this.scopeGroupBox.Controls.AddRange(new System.Windows.Forms.Control[] {
																							this.scopeAll,
																							this.scopeCurrentWithSubpackages,
																							this.scopeDiagram,
																							this.scopeCurrent});
			this.scopeGroupBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("scopeGroupBox.Dock")));
			this.scopeGroupBox.Enabled = ((bool)(resources.GetObject("scopeGroupBox.Enabled")));
			this.scopeGroupBox.Font = ((System.Drawing.Font)(resources.GetObject("scopeGroupBox.Font")));
			this.scopeGroupBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("scopeGroupBox.ImeMode")));
			this.scopeGroupBox.Location = ((System.Drawing.Point)(resources.GetObject("scopeGroupBox.Location")));
			this.scopeGroupBox.Name = "scopeGroupBox";
			this.scopeGroupBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("scopeGroupBox.RightToLeft")));
			this.scopeGroupBox.Size = ((System.Drawing.Size)(resources.GetObject("scopeGroupBox.Size")));
			this.scopeGroupBox.TabIndex = ((int)(resources.GetObject("scopeGroupBox.TabIndex")));
			this.scopeGroupBox.TabStop = false;
			this.scopeGroupBox.Text = resources.GetString("scopeGroupBox.Text");
			this.scopeGroupBox.Visible = ((bool)(resources.GetObject("scopeGroupBox.Visible")));
			// 
			// scopeAll
			// 
			this.scopeAll.AccessibleDescription = resources.GetString("scopeAll.AccessibleDescription");
			this.scopeAll.AccessibleName = resources.GetString("scopeAll.AccessibleName");
			this.scopeAll.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("scopeAll.Anchor")));
			this.scopeAll.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("scopeAll.Appearance")));
			this.scopeAll.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("scopeAll.BackgroundImage")));
			this.scopeAll.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("scopeAll.CheckAlign")));
			this.scopeAll.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("scopeAll.Dock")));
			this.scopeAll.Enabled = ((bool)(resources.GetObject("scopeAll.Enabled")));
			this.scopeAll.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("scopeAll.FlatStyle")));
			this.scopeAll.Font = ((System.Drawing.Font)(resources.GetObject("scopeAll.Font")));
			this.scopeAll.Image = ((System.Drawing.Image)(resources.GetObject("scopeAll.Image")));
			this.scopeAll.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("scopeAll.ImageAlign")));
			this.scopeAll.ImageIndex = ((int)(resources.GetObject("scopeAll.ImageIndex")));
			this.scopeAll.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("scopeAll.ImeMode")));
			this.scopeAll.Location = ((System.Drawing.Point)(resources.GetObject("scopeAll.Location")));
			this.scopeAll.Name = "scopeAll";
			this.scopeAll.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("scopeAll.RightToLeft")));
			this.scopeAll.Size = ((System.Drawing.Size)(resources.GetObject("scopeAll.Size")));
			this.scopeAll.TabIndex = ((int)(resources.GetObject("scopeAll.TabIndex")));
			this.scopeAll.TabStop = true;
			this.scopeAll.Text = resources.GetString("scopeAll.Text");
			this.scopeAll.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("scopeAll.TextAlign")));
			this.scopeAll.Visible = ((bool)(resources.GetObject("scopeAll.Visible")));
			// 
			// scopeCurrentWithSubpackages
			// 
			this.scopeCurrentWithSubpackages.AccessibleDescription = resources.GetString("scopeCurrentWithSubpackages.AccessibleDescription");
			this.scopeCurrentWithSubpackages.AccessibleName = resources.GetString("scopeCurrentWithSubpackages.AccessibleName");
			this.scopeCurrentWithSubpackages.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("scopeCurrentWithSubpackages.Anchor")));
			this.scopeCurrentWithSubpackages.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("scopeCurrentWithSubpackages.Appearance")));
			this.scopeCurrentWithSubpackages.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("scopeCurrentWithSubpackages.BackgroundImage")));
			this.scopeCurrentWithSubpackages.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("scopeCurrentWithSubpackages.CheckAlign")));
			this.scopeCurrentWithSubpackages.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("scopeCurrentWithSubpackages.Dock")));
			this.scopeCurrentWithSubpackages.Enabled = ((bool)(resources.GetObject("scopeCurrentWithSubpackages.Enabled")));
			this.scopeCurrentWithSubpackages.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("scopeCurrentWithSubpackages.FlatStyle")));
			this.scopeCurrentWithSubpackages.Font = ((System.Drawing.Font)(resources.GetObject("scopeCurrentWithSubpackages.Font")));
			this.scopeCurrentWithSubpackages.Image = ((System.Drawing.Image)(resources.GetObject("scopeCurrentWithSubpackages.Image")));
			this.scopeCurrentWithSubpackages.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("scopeCurrentWithSubpackages.ImageAlign")));
			this.scopeCurrentWithSubpackages.ImageIndex = ((int)(resources.GetObject("scopeCurrentWithSubpackages.ImageIndex")));
			this.scopeCurrentWithSubpackages.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("scopeCurrentWithSubpackages.ImeMode")));
			this.scopeCurrentWithSubpackages.Location = ((System.Drawing.Point)(resources.GetObject("scopeCurrentWithSubpackages.Location")));
			this.scopeCurrentWithSubpackages.Name = "scopeCurrentWithSubpackages";
			this.scopeCurrentWithSubpackages.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("scopeCurrentWithSubpackages.RightToLeft")));
			this.scopeCurrentWithSubpackages.Size = ((System.Drawing.Size)(resources.GetObject("scopeCurrentWithSubpackages.Size")));
			this.scopeCurrentWithSubpackages.TabIndex = ((int)(resources.GetObject("scopeCurrentWithSubpackages.TabIndex")));
			this.scopeCurrentWithSubpackages.Text = resources.GetString("scopeCurrentWithSubpackages.Text");
			this.scopeCurrentWithSubpackages.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("scopeCurrentWithSubpackages.TextAlign")));
			this.scopeCurrentWithSubpackages.Visible = ((bool)(resources.GetObject("scopeCurrentWithSubpackages.Visible")));
			// 
			// scopeDiagram
			// 
			this.scopeDiagram.AccessibleDescription = resources.GetString("scopeDiagram.AccessibleDescription");
			this.scopeDiagram.AccessibleName = resources.GetString("scopeDiagram.AccessibleName");
			this.scopeDiagram.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("scopeDiagram.Anchor")));
			this.scopeDiagram.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("scopeDiagram.Appearance")));
			this.scopeDiagram.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("scopeDiagram.BackgroundImage")));
			this.scopeDiagram.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("scopeDiagram.CheckAlign")));
			this.scopeDiagram.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("scopeDiagram.Dock")));
			this.scopeDiagram.Enabled = ((bool)(resources.GetObject("scopeDiagram.Enabled")));
			this.scopeDiagram.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("scopeDiagram.FlatStyle")));
			this.scopeDiagram.Font = ((System.Drawing.Font)(resources.GetObject("scopeDiagram.Font")));
			this.scopeDiagram.Image = ((System.Drawing.Image)(resources.GetObject("scopeDiagram.Image")));
			this.scopeDiagram.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("scopeDiagram.ImageAlign")));
			this.scopeDiagram.ImageIndex = ((int)(resources.GetObject("scopeDiagram.ImageIndex")));
			this.scopeDiagram.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("scopeDiagram.ImeMode")));
			this.scopeDiagram.Location = ((System.Drawing.Point)(resources.GetObject("scopeDiagram.Location")));
			this.scopeDiagram.Name = "scopeDiagram";
			this.scopeDiagram.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("scopeDiagram.RightToLeft")));
			this.scopeDiagram.Size = ((System.Drawing.Size)(resources.GetObject("scopeDiagram.Size")));
			this.scopeDiagram.TabIndex = ((int)(resources.GetObject("scopeDiagram.TabIndex")));
			this.scopeDiagram.Text = resources.GetString("scopeDiagram.Text");
			this.scopeDiagram.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("scopeDiagram.TextAlign")));
			this.scopeDiagram.Visible = ((bool)(resources.GetObject("scopeDiagram.Visible")));
			// 
			// scopeCurrent
			// 
			this.scopeCurrent.AccessibleDescription = resources.GetString("scopeCurrent.AccessibleDescription");
			this.scopeCurrent.AccessibleName = resources.GetString("scopeCurrent.AccessibleName");
			this.scopeCurrent.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("scopeCurrent.Anchor")));
			this.scopeCurrent.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("scopeCurrent.Appearance")));
			this.scopeCurrent.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("scopeCurrent.BackgroundImage")));
			this.scopeCurrent.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("scopeCurrent.CheckAlign")));
			this.scopeCurrent.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("scopeCurrent.Dock")));
			this.scopeCurrent.Enabled = ((bool)(resources.GetObject("scopeCurrent.Enabled")));
			this.scopeCurrent.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("scopeCurrent.FlatStyle")));
			this.scopeCurrent.Font = ((System.Drawing.Font)(resources.GetObject("scopeCurrent.Font")));
			this.scopeCurrent.Image = ((System.Drawing.Image)(resources.GetObject("scopeCurrent.Image")));
			this.scopeCurrent.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("scopeCurrent.ImageAlign")));
			this.scopeCurrent.ImageIndex = ((int)(resources.GetObject("scopeCurrent.ImageIndex")));
			this.scopeCurrent.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("scopeCurrent.ImeMode")));
			this.scopeCurrent.Location = ((System.Drawing.Point)(resources.GetObject("scopeCurrent.Location")));
			this.scopeCurrent.Name = "scopeCurrent";
			this.scopeCurrent.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("scopeCurrent.RightToLeft")));
			this.scopeCurrent.Size = ((System.Drawing.Size)(resources.GetObject("scopeCurrent.Size")));
			this.scopeCurrent.TabIndex = ((int)(resources.GetObject("scopeCurrent.TabIndex")));
			this.scopeCurrent.Text = resources.GetString("scopeCurrent.Text");
			this.scopeCurrent.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("scopeCurrent.TextAlign")));
			this.scopeCurrent.Visible = ((bool)(resources.GetObject("scopeCurrent.Visible")));
			// 
			// optionsGroupBox
			// 
			this.optionsGroupBox.AccessibleDescription = resources.GetString("optionsGroupBox.AccessibleDescription");
			this.optionsGroupBox.AccessibleName = resources.GetString("optionsGroupBox.AccessibleName");
			this.optionsGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("optionsGroupBox.Anchor")));
			this.optionsGroupBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("optionsGroupBox.BackgroundImage")));
			this.optionsGroupBox.Controls.AddRange(new System.Windows.Forms.Control[] {
																						   this.browse,
																						   this.launcherCheckBox,
																						   this.navigationCheckBox,
																						   this.imageCheckBox,
																						   this.outputDirLabel,
																						   this.outputDirTextBox});
			this.optionsGroupBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("optionsGroupBox.Dock")));
			this.optionsGroupBox.Enabled = ((bool)(resources.GetObject("optionsGroupBox.Enabled")));
			this.optionsGroupBox.Font = ((System.Drawing.Font)(resources.GetObject("optionsGroupBox.Font")));
			this.optionsGroupBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("optionsGroupBox.ImeMode")));
			this.optionsGroupBox.Location = ((System.Drawing.Point)(resources.GetObject("optionsGroupBox.Location")));
			this.optionsGroupBox.Name = "optionsGroupBox";
			this.optionsGroupBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("optionsGroupBox.RightToLeft")));
			this.optionsGroupBox.Size = ((System.Drawing.Size)(resources.GetObject("optionsGroupBox.Size")));
			this.optionsGroupBox.TabIndex = ((int)(resources.GetObject("optionsGroupBox.TabIndex")));
			this.optionsGroupBox.TabStop = false;
			this.optionsGroupBox.Text = resources.GetString("optionsGroupBox.Text");
			this.optionsGroupBox.Visible = ((bool)(resources.GetObject("optionsGroupBox.Visible")));
			// 
			// browse
			// 
			this.browse.AccessibleDescription = resources.GetString("browse.AccessibleDescription");
			this.browse.AccessibleName = resources.GetString("browse.AccessibleName");
			this.browse.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("browse.Anchor")));
			this.browse.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("browse.BackgroundImage")));
			this.browse.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("browse.Dock")));
			this.browse.Enabled = ((bool)(resources.GetObject("browse.Enabled")));
			this.browse.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("browse.FlatStyle")));
			this.browse.Font = ((System.Drawing.Font)(resources.GetObject("browse.Font")));
			this.browse.Image = ((System.Drawing.Image)(resources.GetObject("browse.Image")));
			this.browse.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("browse.ImageAlign")));
			this.browse.ImageIndex = ((int)(resources.GetObject("browse.ImageIndex")));
			this.browse.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("browse.ImeMode")));
			this.browse.Location = ((System.Drawing.Point)(resources.GetObject("browse.Location")));
			this.browse.Name = "browse";
			this.browse.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("browse.RightToLeft")));
			this.browse.Size = ((System.Drawing.Size)(resources.GetObject("browse.Size")));
			this.browse.TabIndex = ((int)(resources.GetObject("browse.TabIndex")));
			this.browse.Text = resources.GetString("browse.Text");
			this.browse.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("browse.TextAlign")));
			this.browse.Visible = ((bool)(resources.GetObject("browse.Visible")));
			this.browse.Click += new System.EventHandler(this.browseButtonClick);
			// 
			// launcherCheckBox
			// 
			this.launcherCheckBox.AccessibleDescription = resources.GetString("launcherCheckBox.AccessibleDescription");
			this.launcherCheckBox.AccessibleName = resources.GetString("launcherCheckBox.AccessibleName");
			this.launcherCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("launcherCheckBox.Anchor")));
			this.launcherCheckBox.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("launcherCheckBox.Appearance")));
			this.launcherCheckBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("launcherCheckBox.BackgroundImage")));
			this.launcherCheckBox.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("launcherCheckBox.CheckAlign")));
			this.launcherCheckBox.Checked = true;
			this.launcherCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.launcherCheckBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("launcherCheckBox.Dock")));
			this.launcherCheckBox.Enabled = ((bool)(resources.GetObject("launcherCheckBox.Enabled")));
			this.launcherCheckBox.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("launcherCheckBox.FlatStyle")));
			this.launcherCheckBox.Font = ((System.Drawing.Font)(resources.GetObject("launcherCheckBox.Font")));
			this.launcherCheckBox.Image = ((System.Drawing.Image)(resources.GetObject("launcherCheckBox.Image")));
			this.launcherCheckBox.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("launcherCheckBox.ImageAlign")));
			this.launcherCheckBox.ImageIndex = ((int)(resources.GetObject("launcherCheckBox.ImageIndex")));
			this.launcherCheckBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("launcherCheckBox.ImeMode")));
			this.launcherCheckBox.Location = ((System.Drawing.Point)(resources.GetObject("launcherCheckBox.Location")));
			this.launcherCheckBox.Name = "launcherCheckBox";
			this.launcherCheckBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("launcherCheckBox.RightToLeft")));
			this.launcherCheckBox.Size = ((System.Drawing.Size)(resources.GetObject("launcherCheckBox.Size")));
			this.launcherCheckBox.TabIndex = ((int)(resources.GetObject("launcherCheckBox.TabIndex")));
			this.launcherCheckBox.Text = resources.GetString("launcherCheckBox.Text");
			this.launcherCheckBox.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("launcherCheckBox.TextAlign")));
			this.launcherCheckBox.Visible = ((bool)(resources.GetObject("launcherCheckBox.Visible")));
			// 
			// navigationCheckBox
			// 
			this.navigationCheckBox.AccessibleDescription = resources.GetString("navigationCheckBox.AccessibleDescription");
			this.navigationCheckBox.AccessibleName = resources.GetString("navigationCheckBox.AccessibleName");
			this.navigationCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("navigationCheckBox.Anchor")));
			this.navigationCheckBox.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("navigationCheckBox.Appearance")));
			this.navigationCheckBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("navigationCheckBox.BackgroundImage")));
			this.navigationCheckBox.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("navigationCheckBox.CheckAlign")));
			this.navigationCheckBox.Checked = true;
			this.navigationCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.navigationCheckBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("navigationCheckBox.Dock")));
			this.navigationCheckBox.Enabled = ((bool)(resources.GetObject("navigationCheckBox.Enabled")));
			this.navigationCheckBox.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("navigationCheckBox.FlatStyle")));
			this.navigationCheckBox.Font = ((System.Drawing.Font)(resources.GetObject("navigationCheckBox.Font")));
			this.navigationCheckBox.Image = ((System.Drawing.Image)(resources.GetObject("navigationCheckBox.Image")));
			this.navigationCheckBox.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("navigationCheckBox.ImageAlign")));
			this.navigationCheckBox.ImageIndex = ((int)(resources.GetObject("navigationCheckBox.ImageIndex")));
			this.navigationCheckBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("navigationCheckBox.ImeMode")));
			this.navigationCheckBox.Location = ((System.Drawing.Point)(resources.GetObject("navigationCheckBox.Location")));
			this.navigationCheckBox.Name = "navigationCheckBox";
			this.navigationCheckBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("navigationCheckBox.RightToLeft")));
			this.navigationCheckBox.Size = ((System.Drawing.Size)(resources.GetObject("navigationCheckBox.Size")));
			this.navigationCheckBox.TabIndex = ((int)(resources.GetObject("navigationCheckBox.TabIndex")));
			this.navigationCheckBox.Text = resources.GetString("navigationCheckBox.Text");
			this.navigationCheckBox.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("navigationCheckBox.TextAlign")));
			this.navigationCheckBox.Visible = ((bool)(resources.GetObject("navigationCheckBox.Visible")));
			// 
			// imageCheckBox
			// 
			this.imageCheckBox.AccessibleDescription = resources.GetString("imageCheckBox.AccessibleDescription");
			this.imageCheckBox.AccessibleName = resources.GetString("imageCheckBox.AccessibleName");
			this.imageCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("imageCheckBox.Anchor")));
			this.imageCheckBox.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("imageCheckBox.Appearance")));
			this.imageCheckBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("imageCheckBox.BackgroundImage")));
			this.imageCheckBox.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("imageCheckBox.CheckAlign")));
			this.imageCheckBox.Checked = true;
			this.imageCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.imageCheckBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("imageCheckBox.Dock")));
			this.imageCheckBox.Enabled = ((bool)(resources.GetObject("imageCheckBox.Enabled")));
			this.imageCheckBox.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("imageCheckBox.FlatStyle")));
			this.imageCheckBox.Font = ((System.Drawing.Font)(resources.GetObject("imageCheckBox.Font")));
			this.imageCheckBox.Image = ((System.Drawing.Image)(resources.GetObject("imageCheckBox.Image")));
			this.imageCheckBox.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("imageCheckBox.ImageAlign")));
			this.imageCheckBox.ImageIndex = ((int)(resources.GetObject("imageCheckBox.ImageIndex")));
			this.imageCheckBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("imageCheckBox.ImeMode")));
			this.imageCheckBox.Location = ((System.Drawing.Point)(resources.GetObject("imageCheckBox.Location")));
			this.imageCheckBox.Name = "imageCheckBox";
			this.imageCheckBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("imageCheckBox.RightToLeft")));
			this.imageCheckBox.Size = ((System.Drawing.Size)(resources.GetObject("imageCheckBox.Size")));
			this.imageCheckBox.TabIndex = ((int)(resources.GetObject("imageCheckBox.TabIndex")));
			this.imageCheckBox.Text = resources.GetString("imageCheckBox.Text");
			this.imageCheckBox.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("imageCheckBox.TextAlign")));
			this.imageCheckBox.Visible = ((bool)(resources.GetObject("imageCheckBox.Visible")));
			// 
			// outputDirLabel
			// 
			this.outputDirLabel.AccessibleDescription = resources.GetString("outputDirLabel.AccessibleDescription");
			this.outputDirLabel.AccessibleName = resources.GetString("outputDirLabel.AccessibleName");
			this.outputDirLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("outputDirLabel.Anchor")));
			this.outputDirLabel.AutoSize = ((bool)(resources.GetObject("outputDirLabel.AutoSize")));
			this.outputDirLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("outputDirLabel.Dock")));
			this.outputDirLabel.Enabled = ((bool)(resources.GetObject("outputDirLabel.Enabled")));
			this.outputDirLabel.Font = ((System.Drawing.Font)(resources.GetObject("outputDirLabel.Font")));
			this.outputDirLabel.Image = ((System.Drawing.Image)(resources.GetObject("outputDirLabel.Image")));
			this.outputDirLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("outputDirLabel.ImageAlign")));
			this.outputDirLabel.ImageIndex = ((int)(resources.GetObject("outputDirLabel.ImageIndex")));
			this.outputDirLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("outputDirLabel.ImeMode")));
			this.outputDirLabel.Location = ((System.Drawing.Point)(resources.GetObject("outputDirLabel.Location")));
			this.outputDirLabel.Name = "outputDirLabel";
			this.outputDirLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("outputDirLabel.RightToLeft")));
			this.outputDirLabel.Size = ((System.Drawing.Size)(resources.GetObject("outputDirLabel.Size")));
			this.outputDirLabel.TabIndex = ((int)(resources.GetObject("outputDirLabel.TabIndex")));
			this.outputDirLabel.Text = resources.GetString("outputDirLabel.Text");
			this.outputDirLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("outputDirLabel.TextAlign")));
			this.outputDirLabel.Visible = ((bool)(resources.GetObject("outputDirLabel.Visible")));
			// 
			// outputDirTextBox
			// 
			this.outputDirTextBox.AccessibleDescription = resources.GetString("outputDirTextBox.AccessibleDescription");
			this.outputDirTextBox.AccessibleName = resources.GetString("outputDirTextBox.AccessibleName");
			this.outputDirTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("outputDirTextBox.Anchor")));
			this.outputDirTextBox.AutoSize = ((bool)(resources.GetObject("outputDirTextBox.AutoSize")));
			this.outputDirTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("outputDirTextBox.BackgroundImage")));
			this.outputDirTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("outputDirTextBox.Dock")));
			this.outputDirTextBox.Enabled = ((bool)(resources.GetObject("outputDirTextBox.Enabled")));
			this.outputDirTextBox.Font = ((System.Drawing.Font)(resources.GetObject("outputDirTextBox.Font")));
			this.outputDirTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("outputDirTextBox.ImeMode")));
			this.outputDirTextBox.Location = ((System.Drawing.Point)(resources.GetObject("outputDirTextBox.Location")));
			this.outputDirTextBox.MaxLength = ((int)(resources.GetObject("outputDirTextBox.MaxLength")));
			this.outputDirTextBox.Multiline = ((bool)(resources.GetObject("outputDirTextBox.Multiline")));
			this.outputDirTextBox.Name = "outputDirTextBox";
			this.outputDirTextBox.PasswordChar = ((char)(resources.GetObject("outputDirTextBox.PasswordChar")));
			this.outputDirTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("outputDirTextBox.RightToLeft")));
			this.outputDirTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("outputDirTextBox.ScrollBars")));
			this.outputDirTextBox.Size = ((System.Drawing.Size)(resources.GetObject("outputDirTextBox.Size")));
			this.outputDirTextBox.TabIndex = ((int)(resources.GetObject("outputDirTextBox.TabIndex")));
			this.outputDirTextBox.Text = resources.GetString("outputDirTextBox.Text");
			this.outputDirTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("outputDirTextBox.TextAlign")));
			this.outputDirTextBox.Visible = ((bool)(resources.GetObject("outputDirTextBox.Visible")));
			this.outputDirTextBox.WordWrap = ((bool)(resources.GetObject("outputDirTextBox.WordWrap")));
			this.outputDirTextBox.TextChanged += new System.EventHandler(this.validate);
			// 
			// GenDocDialog
			// 
			this.AcceptButton = this.okButon;
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.CancelButton = this.cancelButton;
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.optionsGroupBox);
			this.Controls.Add(this.scopeGroupBox);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButon);
			this.Controls.Add(this.helpButton);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximizeBox = false;
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimizeBox = false;
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "GenDocDialog";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.scopeGroupBox.ResumeLayout(false);
			this.optionsGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Shared by the F1 key and the Help button, so both open the same help topic.
		/// </summary>
		private void ShowHelp()
		{
			IdeService.Instance.ShowHelpTopicFromKeyword("Help.Topic.GenerateDocumentationDialog");
		}
				
		protected override void OnHelpRequested(HelpEventArgs hevent)
		{
			ShowHelp();
			// Marking the event handled stops the request from going on to the parent control.
			hevent.Handled = true;
		}
			
		private void OnBtnHelpClick(object sender, System.EventArgs e)
		{
			ShowHelp();
		}

		/// <summary>
		/// Handles OK; the button's DialogResult is OK, so the result is reset first, and any early
		/// return after a declined confirmation leaves the dialog open.
		/// </summary>
		public void runGenerator(object sender, System.EventArgs e)
		{
			// don't close dialog
			this.DialogResult = DialogResult.None;

			// A trailing separator is stripped, e.g. C:\docs\ becomes C:\docs, so the existence
			// check and the stored folder use one form.
			string outputPath = fixDirectoryString( outputDirTextBox.Text.ToString());
			// A missing folder asks to be created; an existing one asks to be deleted with all its
			// contents, and a failed delete is only traced before going on.
			if ( ! System.IO.Directory.Exists( outputPath))
			{
				// Yes goes on to the folder creation below; No returns, and the dialog stays open
				// because DialogResult is None.
				DialogResult result = MessageBox.Show( StringUtility.getFormattedString( "Confirmation_Create", outputPath), StringUtility.getString( "Confirmation_3"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if ( result == DialogResult.No) 
				{
					return;
				}
			}
			else
			{
				// Confirmation
				DialogResult result = MessageBox.Show( StringUtility.getString( "Delete_files_question"), StringUtility.getString( "Confirmation_del_files"), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
				// OK deletes the whole folder tree before it is created again below; Cancel keeps
				// the dialog open.
				if ( result == DialogResult.Cancel)
				{
					return;
				}
				myTracer.traceTabbedKey( "Deleting_files");
				try
				{
					// The recursive flag removes subfolders and files too.
					System.IO.Directory.Delete( outputPath, true);
				}
				catch (Exception e2)
				{
					// If the delete fails, the old contents may still be present when
					// CreateDirectory runs next, which succeeds on an existing folder.
					myTracer.traceError( e2.Message);
				}
			}

			try
			{
				// Creates the folder anew after deletion or for the first time; an error is shown
				// in a message box and the dialog stays open.
				System.IO.Directory.CreateDirectory( outputPath);
			}
			catch (Exception e2)
			{
				MessageBox.Show( e2.Message, StringUtility.getString( "pane_title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			// The scope is read from the radio buttons now, after the folder work, so a declined
			// confirmation never touches the optioner.
			int selectedScope = HandleScopeSelection();
			// The root is resolved again for the scope chosen now, which may differ from the start
			// scope used in the constructor.
			Entity rootEntity = HandleContextForRoot( myContextElement, selectedScope);

			// This is null only when the constructor's try block failed; otherwise the options
			// loaded there are reused and updated.
			if (myOptioner == null)
			{
				myOptioner = new GenDocOptioner( rootEntity);
			}
			myOptioner.OutputFolder = outputPath;
			// The static setter is called as well as the instance property, so both receive the
			// same path.
			GenDocOptioner.SetOutputFolder( outputPath);
			myOptioner.GenerationScope = selectedScope;
			myOptioner.ContextElement = myContextElement;
			myOptioner.SetRootObject( rootEntity);

			// The XSLT and the CSS both come from the same plugin jars directory, each joined with
			// a backslash.
			IPluginConfig config = PluginConfigAccess.getInstance();
			String xsltPath = config.getDirectory( PluginConfigDirectory.PLUGINCFGDIR_JARS) + "\\uml.xsl";
			DebugMonitor.Trace( this, DebugMonitor.TraceCategory.Info, "GenDoc config path: ", xsltPath);
			myOptioner.XSLTransformation = xsltPath;

			String cssPath = config.getDirectory( PluginConfigDirectory.PLUGINCFGDIR_JARS) + "\\stylesheet.css";
			DebugMonitor.Trace( this, DebugMonitor.TraceCategory.Info, "GenDoc css path: ", cssPath);
			myOptioner.CSSPath = cssPath;

			// The check box states are copied last, just before DialogResult is set to OK and the
			// dialog closes.
			myOptioner.GenerateImages = imageCheckBox.Checked;
			myOptioner.Navigation = navigationCheckBox.Checked;
			myOptioner.LaunchViewer = launcherCheckBox.Checked;

			// close dialog
			this.DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Strips one trailing slash or backslash so callers can append \out\doc; C:\docs\ gives
		/// C:\docs, and two trailing separators lose only one.
		/// </summary>
		private string fixDirectoryString( string testDir)
		{
			// Only one character is removed, so C:\docs\\ becomes C:\docs\.
			if (testDir.EndsWith("/") || testDir.EndsWith("\\"))
			{
				return testDir.Substring( 0, testDir.Length-1);
			}
			return testDir;
		}

		/// <summary>
		/// Diagram scope returns the element itself when it is a diagram, otherwise the active
		/// diagram's reference; whole-project scope returns the project; both current-package
		/// scopes climb parents recursively to the first Package or Project, so they yield the same
		/// root and differ only through GenerationScope.
		/// </summary>
		private Elrevia.Together.OpenAPI3.Model.Elements.Entity HandleContextForRoot( 
			Entity element, int scope)
		{
			// A null context is traced; the checks below still go on.
			if ( element == null)
			{
				myTracer.traceException( "no_context");
			}

			if (scope == GenDocOptioner.SCOPE_DIAGRAM)
			{
				if (MetaInfoResolver.isDigram( element))
				{
					return element;
				}

				// Used when the context is not itself a diagram; the diagram's reference entity
				// becomes the root.
				IDiagram diagram = DiagramManagerAccess.Manager.ActiveDiagram;
				if (diagram == null)
				{
					myTracer.traceException( "no_diagram");
				}

				Entity retval = diagram.DiagramReference;
				return retval;
			}

			if (scope == GenDocOptioner.SCOPE_ALL)
			{
				return getProject( element);
			}

			// The metaclass comes from the element's unique name; a class inside package P yields
			// P, and a nested element climbs one parent per call until it reaches a match.
			if ("Package".Equals( element.getUniqueName().getMetaclass()) 
				|| "Project".Equals( element.getUniqueName().getMetaclass()))
			{
				return element;
			}
			else
			{
				return HandleContextForRoot( element.getParent(), scope);
			}
		}

		/// <summary>
		/// Returns the element when it is the project, else searches upward for its Project
		/// ancestor.
		/// </summary>
		private Entity getProject( Entity element)
		{
			// Project scope uses the enclosing project even when the context is a diagram or
			// package.
			if ("Project".Equals( element.getUniqueName().getMetaclass()))
			{
				return element;
			}

			// Searches the ancestors for the first one whose metaclass is Project.
			return ModelSearchHelper.FindParentByMetaclass( element, new string[] { "Project" });
		}

		/// <summary>
		/// Diagram scope is offered only when the context is a diagram or some diagram is active.
		/// </summary>
		private bool testActiveDiagram( Entity element)
		{
			// A diagram context enables the option even when no diagram is active.
			if (MetaInfoResolver.isDigram( element))
			{
				return true;
			}

			IDiagram diagram = DiagramManagerAccess.Manager.ActiveDiagram;
			if (diagram == null)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Assigned in the constructor before the controls exist, then used both to check a radio
		/// button and to compute the initial root.
		/// </summary>
		int startScope;
		/// <summary>
		/// Maps the checked radio button to a scope constant, testing current, with-subpackages and
		/// diagram in that order.
		/// </summary>
		private int HandleScopeSelection()
		{
			// Falls back to whole-project scope when none of the other three buttons is checked.
			int scope = GenDocOptioner.SCOPE_ALL;

			if ( scopeCurrent.Checked)
			{
				scope = GenDocOptioner.SCOPE_CURRENT;
			}
			else if (scopeCurrentWithSubpackages.Checked)
			{
				scope = GenDocOptioner.SCOPE_CURRENT_WITH_SUBPACKAGE;
			}
			else if (scopeDiagram.Checked)
			{
				scope = GenDocOptioner.SCOPE_DIAGRAM;
			}
			
			return scope;
		}

		private String getRootFolder()
		{
			String folder = null;
			// The project's name from its unique name is the key for looking it up in the IDE's
			// supported project group.
			String projectName = this.getProject( myContextElement).getUniqueName().getName();
			// A project not found in the supported group is taken to live in the libraries model
			// support folder under its own name.
			IIdeProject project = IdeCoreAccess.ProjectManager.SupportedGroup.GetProject( projectName);
			if (project != null)
			{
				folder = project.Folder;
			}
			else
			{
				folder = IdeCoreAccess.ProjectManager.GetLibrariesModelSupportFolderPath() + "\\" + projectName;
			}
			return folder;
		}

		private void browseButtonClick(object sender, System.EventArgs e)
		{
			FolderBrowserDialog folderDialog  = new FolderBrowserDialog();
			// Cancelling the folder browser leaves the text box unchanged; a new path goes through
			// TextChanged and so through validate.
			if (folderDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				// The chosen folder gets out\doc appended, e.g. D:\docs becomes D:\docs\out\doc.
				outputDirTextBox.Text = fixDirectoryString( folderDialog.SelectedPath) + "\\out\\doc";
			}
		}
		/// <summary>
		/// Runs on every text change, so OK is enabled only while the path passes isValid.
		/// </summary>
		private void validate(object sender, System.EventArgs e)
		{
			// OK's enabled state always follows the latest text; rejected paths disable it until a
			// valid one is entered.
			if ( isValid())
			{
				okButon.Enabled = true;
			}
			else
			{
				okButon.Enabled = false;
			}

		}

		private bool isValid()
		{
			string output = outputDirTextBox.Text;
			// An empty box fails at once, before any path parsing.
			if ( "".Equals( output))
			{
				return false;
			}
			try
			{
				// Relative paths such as docs\out are rejected; IsPathRooted throws
				// ArgumentException on invalid path characters, and that case also counts as
				// invalid.
				if (! Path.IsPathRooted( output))
				{
					return false;
				}
			}
			catch (System.ArgumentException)
			{
				return false;
			}
			// Only emptiness and rootedness are checked here; whether the folder exists is handled
			// later by runGenerator's confirmations.
			return true;
		}
	}
}
