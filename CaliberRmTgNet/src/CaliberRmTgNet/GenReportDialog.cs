/*
 * A modal dialog that collects an output folder and a viewer choice, then runs documentation
 * generation for one model entity. When the dialog is built, the default folder is the entity's
 * project folder plus "\out\CaliberRM report". Each edit to the path, whether typed or set by the
 * folder picker, is checked again, and OK is enabled only for rooted text. On OK the path is
 * trimmed and the folder created if the user agrees. A ReportOptioner is then filled with the XSL
 * file from the plug-in config and the checkbox state, and passed to DocGenerator.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

using Elrevia.Together.GenDoc;
using Elrevia.Together.OpenAPI3.Config;
using Elrevia.Together.OpenAPI3.Model.Utils;
using Elrevia.Together.OpenAPI3.Resources;
using Elrevia.Together.OpenAPI3.IDECore;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.IDECore.Project;

namespace CaliberRmTgNet
{
	/// <summary>
	/// Dialog that generates a documentation report for a model element.
	/// </summary>
	public class GenReportDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button okButon;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.GroupBox optionsGroupBox;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.TextBox outputDirTextBox;		
		/// <summary>
		/// Entity the report is built for. InitializeComponent reads it through getElementPath, and
		/// okButon_Click reads it when building the options.
		/// </summary>
		private Elrevia.Together.OpenAPI3.Model.Elements.Entity m_ContextElement = null;
		private System.Windows.Forms.Label outputDirLabel;
		/// <summary>
		/// Starts checked. Its state is read only when OK is clicked and copied to LaunchViewer.
		/// </summary>
		private System.Windows.Forms.CheckBox launcherCheckBox;
		private System.Windows.Forms.Button browse;
		/// <summary>
		/// Replaced with a new instance on every OK click. GenerateDocument reads it, so it must be
		/// assigned first.
		/// </summary>
		private ReportOptioner genDocOptioner;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="contextElement">Element that will generate the report about itself.</param>
		public GenReportDialog(Elrevia.Together.OpenAPI3.Model.Elements.Entity contextElement)
		{
			// Must run before InitializeComponent, because the ResourceManager there picks
			// localized strings and layout by CurrentUICulture. Dialog resources then follow the
			// user's formatting culture.
			System.Threading.Thread.CurrentThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentCulture;
			// Must be set before InitializeComponent, since the default output path there calls
			// getElementPath, which reads this field.
			m_ContextElement = contextElement;
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on an explicit Dispose, not when called from
			// the finalizer.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(GenReportDialog));
            this.okButon = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.optionsGroupBox = new System.Windows.Forms.GroupBox();
            this.browse = new System.Windows.Forms.Button();
            this.launcherCheckBox = new System.Windows.Forms.CheckBox();
            this.outputDirLabel = new System.Windows.Forms.Label();
            this.outputDirTextBox = new System.Windows.Forms.TextBox();
            this.optionsGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // okButon
            // 
            this.okButon.AccessibleDescription = resources.GetObject("okButon.AccessibleDescription") as string;
            this.okButon.AccessibleName = resources.GetObject("okButon.AccessibleName") as string;
            this.okButon.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("okButon.Anchor")));
            this.okButon.BackgroundImage = resources.GetObject("okButon.BackgroundImage") as System.Drawing.Image;
            this.okButon.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButon.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("okButon.Dock")));
            this.okButon.Enabled = true;
            this.okButon.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("okButon.FlatStyle")));
            this.okButon.Font = resources.GetObject("okButon.Font") as System.Drawing.Font;
            this.okButon.Image = resources.GetObject("okButon.Image") as System.Drawing.Image;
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
            this.okButon.Click += new System.EventHandler(this.okButon_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.AccessibleDescription = resources.GetObject("cancelButton.AccessibleDescription") as string;
            this.cancelButton.AccessibleName = resources.GetObject("cancelButton.AccessibleName") as string;
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cancelButton.Anchor")));
            this.cancelButton.BackgroundImage = resources.GetObject("cancelButton.BackgroundImage") as System.Drawing.Image;
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cancelButton.Dock")));
            this.cancelButton.Enabled = ((bool)(resources.GetObject("cancelButton.Enabled")));
            this.cancelButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("cancelButton.FlatStyle")));
            this.cancelButton.Font = resources.GetObject("cancelButton.Font") as System.Drawing.Font;
            this.cancelButton.Image = resources.GetObject("cancelButton.Image") as System.Drawing.Image;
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
            // optionsGroupBox
            // 
            this.optionsGroupBox.AccessibleDescription = resources.GetObject("optionsGroupBox.AccessibleDescription") as string;
            this.optionsGroupBox.AccessibleName = resources.GetObject("optionsGroupBox.AccessibleName") as string;
            this.optionsGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("optionsGroupBox.Anchor")));
            this.optionsGroupBox.BackgroundImage = resources.GetObject("optionsGroupBox.BackgroundImage") as System.Drawing.Image;
            this.optionsGroupBox.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                           this.browse,
                                                                                           this.launcherCheckBox,
                                                                                           this.outputDirLabel,
                                                                                           this.outputDirTextBox});
            this.optionsGroupBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("optionsGroupBox.Dock")));
            this.optionsGroupBox.Enabled = ((bool)(resources.GetObject("optionsGroupBox.Enabled")));
            this.optionsGroupBox.Font = resources.GetObject("optionsGroupBox.Font") as System.Drawing.Font;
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
            this.browse.AccessibleDescription = resources.GetObject("browse.AccessibleDescription") as string;
            this.browse.AccessibleName = resources.GetObject("browse.AccessibleName") as string;
            this.browse.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("browse.Anchor")));
            this.browse.BackgroundImage = resources.GetObject("browse.BackgroundImage") as System.Drawing.Image;
            this.browse.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("browse.Dock")));
            this.browse.Enabled = ((bool)(resources.GetObject("browse.Enabled")));
            this.browse.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("browse.FlatStyle")));
            this.browse.Font = resources.GetObject("browse.Font") as System.Drawing.Font;
            this.browse.Image = (System.Drawing.Bitmap)(resources.GetObject("browse.Image"));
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
            this.browse.Click += new System.EventHandler(this.browse_Click);
            // 
            // launcherCheckBox
            // 
            this.launcherCheckBox.AccessibleDescription = resources.GetObject("launcherCheckBox.AccessibleDescription") as string;
            this.launcherCheckBox.AccessibleName = resources.GetObject("launcherCheckBox.AccessibleName") as string;
            this.launcherCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("launcherCheckBox.Anchor")));
            this.launcherCheckBox.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("launcherCheckBox.Appearance")));
            this.launcherCheckBox.BackgroundImage = resources.GetObject("launcherCheckBox.BackgroundImage") as System.Drawing.Image;
            this.launcherCheckBox.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("launcherCheckBox.CheckAlign")));
            this.launcherCheckBox.Checked = true;
            this.launcherCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.launcherCheckBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("launcherCheckBox.Dock")));
            this.launcherCheckBox.Enabled = ((bool)(resources.GetObject("launcherCheckBox.Enabled")));
            this.launcherCheckBox.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("launcherCheckBox.FlatStyle")));
            this.launcherCheckBox.Font = resources.GetObject("launcherCheckBox.Font") as System.Drawing.Font;
            this.launcherCheckBox.Image = resources.GetObject("launcherCheckBox.Image") as System.Drawing.Image;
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
            // outputDirLabel
            // 
            this.outputDirLabel.AccessibleDescription = resources.GetObject("outputDirLabel.AccessibleDescription") as string;
            this.outputDirLabel.AccessibleName = resources.GetObject("outputDirLabel.AccessibleName") as string;
            this.outputDirLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("outputDirLabel.Anchor")));
            this.outputDirLabel.AutoSize = ((bool)(resources.GetObject("outputDirLabel.AutoSize")));
            this.outputDirLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("outputDirLabel.Dock")));
            this.outputDirLabel.Enabled = ((bool)(resources.GetObject("outputDirLabel.Enabled")));
            this.outputDirLabel.Font = resources.GetObject("outputDirLabel.Font") as System.Drawing.Font;
            this.outputDirLabel.Image = resources.GetObject("outputDirLabel.Image") as System.Drawing.Image;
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
            this.outputDirTextBox.AccessibleDescription = resources.GetObject("outputDirTextBox.AccessibleDescription") as string;
            this.outputDirTextBox.AccessibleName = resources.GetObject("outputDirTextBox.AccessibleName") as string;
            this.outputDirTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("outputDirTextBox.Anchor")));
            this.outputDirTextBox.AutoSize = ((bool)(resources.GetObject("outputDirTextBox.AutoSize")));
            this.outputDirTextBox.BackgroundImage = resources.GetObject("outputDirTextBox.BackgroundImage") as System.Drawing.Image;
            this.outputDirTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("outputDirTextBox.Dock")));
            this.outputDirTextBox.Enabled = ((bool)(resources.GetObject("outputDirTextBox.Enabled")));
            this.outputDirTextBox.Font = resources.GetObject("outputDirTextBox.Font") as System.Drawing.Font;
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
            this.outputDirTextBox.Text = this.getElementPath()+"\\out\\CaliberRM report";
            this.outputDirTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("outputDirTextBox.TextAlign")));
            this.outputDirTextBox.Visible = ((bool)(resources.GetObject("outputDirTextBox.Visible")));
            this.outputDirTextBox.WordWrap = ((bool)(resources.GetObject("outputDirTextBox.WordWrap")));
            this.outputDirTextBox.TextChanged += new System.EventHandler(this.outputDirTextBox_TextChanged);
            // 
            // GenReportDialog
            // 
            this.AcceptButton = this.okButon;
            this.AccessibleDescription = resources.GetObject("$this.AccessibleDescription") as string;
            this.AccessibleName = resources.GetObject("$this.AccessibleName") as string;
            this.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("$this.Anchor")));
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = resources.GetObject("$this.BackgroundImage") as System.Drawing.Image;
            this.CancelButton = this.cancelButton;
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.optionsGroupBox,
                                                                          this.cancelButton,
                                                                          this.okButon});
            this.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("$this.Dock")));
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = resources.GetObject("$this.Font") as System.Drawing.Font;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximizeBox = false;
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimizeBox = false;
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "GenReportDialog";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.Visible = ((bool)(resources.GetObject("$this.Visible")));
            this.optionsGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

        /// <summary>
        /// The button's DialogResult is OK, so a modal dialog closes once this handler returns,
        /// whichever branch it takes.
        /// </summary>
        private void okButon_Click(object sender, System.EventArgs e) {
            // Drops one trailing separator so a pasted path like "C:\docs\" becomes "C:\docs"
            // before the existence check.
            string outputDir = this.RemoveEndSeparator(this.outputDirTextBox.Text.ToString());//normalize to support copying file paths

            //try to create directory
            if (!System.IO.Directory.Exists(outputDir)) {
                // A missing folder is created only after the user confirms; No returns without
                // generating.
                DialogResult result = MessageBox.Show(string.Format(StringResources.Instance().GetString("Confirmation_Create"), outputDir),
                    StringResources.Instance().GetString("Confirmation"), 
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (result == DialogResult.No) {
                    return;
                } else {
                    try {
                        // CreateDirectory also creates any missing parent folders, so "C:\a\b\c"
                        // works even when "C:\a" is absent.
                        System.IO.Directory.CreateDirectory(outputDir);
                    } catch(Exception ex) {
                        // An invalid path or denied access ends up here. The message is shown and
                        // nothing is generated.
                        MessageBox.Show(ex.Message, StringResources.Instance().GetString("pane_title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
            }

            // The options are bound to the context element, so the report covers that entity.
            this.genDocOptioner = new ReportOptioner(this.m_ContextElement);

            // The path for the output folder
            GenDocOptioner.SetOutputFolder(outputDir);

            // The XSL location comes from the plug-in's shared configuration, not from the dialog.
            IPluginConfig config = PluginConfigAccess.getInstance();
			// The XSL file is expected as "uml.xsl" directly inside the plug-in config directory.
			string xslTransformationPath = config.getDirectory( PluginConfigDirectory.PLUGIN_CONFIG ) + "\\" + "uml.xsl";
			Logger.GetInstance().Debug( this, "GenDoc config path: " + xslTransformationPath );
			this.genDocOptioner.XSLTransformation = xslTransformationPath;


            // Images and navigation are always on. Only the viewer launch follows the user's
            // choice.
            this.genDocOptioner.GenerateImages = true;
            this.genDocOptioner.Navigation = true;
            this.genDocOptioner.LaunchViewer = this.launcherCheckBox.Checked;
            // Must come after every option assignment above, because GenerateDocument reads the
            // finished options.
            this.GenerateDocument();
        }

        /// <summary>
        /// Strips only one trailing '/' or '\'; "C:\a\\" becomes "C:\a\".
        /// </summary>
        private string RemoveEndSeparator(string normalizingPath) {
            // The root check keeps "C:\" unchanged, since stripping it would give "C:", a
            // drive-relative path. "C:\docs\" differs from its root "C:\", so it becomes
            // "C:\docs".
            if ((normalizingPath.EndsWith("/") // *nix 
                || normalizingPath.EndsWith("\\")) // MS Windows
                && normalizingPath != System.IO.Path.GetPathRoot(normalizingPath)) {
                return normalizingPath.Substring(0, normalizingPath.Length-1);
            }
            return normalizingPath;
        }

		/// <summary>
		/// Used to generate documentation
		/// </summary>
		private void GenerateDocument() {
			// Depends on genDocOptioner, which okButon_Click sets. This is only called from there.
			DocGenerator documentGenerator = new DocGenerator(this.genDocOptioner);
			documentGenerator.GenerateDocumnetation();
		}

        /// <summary>
        /// Finds parent project of specified element
        /// </summary>
        /// <param name="element">element with which operation was invoked</param>
        /// <returns>project element if found, else null</returns>
        private Elrevia.Together.OpenAPI3.Model.Elements.Entity GetParentProject(Elrevia.Together.OpenAPI3.Model.Elements.Entity element) {
            // The element itself may already be the project, which the parent search would not
            // return.
            if ("Project".Equals(element.getUniqueName().getMetaclass())) {
                // Returning the element here lets a report started on the project node resolve to
                // that project.
                return element;
            } else {
                return (Elrevia.Together.OpenAPI3.Model.Elements.Entity)ModelSearchHelper.FindParentByMetaclass(element, "Project");
            }
        }

        /// <summary>
        /// Finds default path -- path to currently selected project
        /// </summary>
        private string getElementPath() {
            string path = null;
            // The project's simple name is the key for both lookups below.
            string projectName = this.GetParentProject(this.m_ContextElement).getUniqueName().getName();
            //first try to find in open projects
            IIdeProject project = IdeCoreAccess.ProjectManager.SupportedGroup.GetProject(projectName);
            // An open project gives its own folder. Otherwise the folder is built from the library
            // support path, so a closed project "Shop" becomes "<library folder>\Shop", and
            // InitializeComponent then appends "\out\CaliberRM report".
            if (project != null) {
                path = project.Path;
            } else {
                //if not found try to find in closed projects (which are supported by library-support)
                path = IdeCoreAccess.ProjectManager.GetLibrariesModelSupportFolderPath() + @"\" + projectName;
            }
            return path;
        }

        /// <summary>
        /// Handles click on button "Browse ..." - for selecting directory for generated report
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void browse_Click(object sender, System.EventArgs e) {
            // The using block disposes the picker. Cancel leaves the text box unchanged. Assigning
            // Text raises TextChanged, which checks the new path again.
            using (FolderBrowserDialog folderDialog = new FolderBrowserDialog()) {
            
                // Display the dialog and handle result if the result is OK
                if (folderDialog.ShowDialog() == DialogResult.OK)
                    this.outputDirTextBox.Text = folderDialog.SelectedPath;
            }
        }

        /// <summary>
        /// Handles all changes in text box
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void outputDirTextBox_TextChanged(object sender, System.EventArgs e) {
            // This handler is attached after the default text is assigned, so that initial value
            // is not checked here and OK starts enabled.
            if (this.VerifyResults()) {
                // OK is enabled and disabled only here, so invalid text can't be submitted through
                // the button.
                this.okButon.Enabled = true;
            } else {
                this.okButon.Enabled = false;
            }
        }

        /// <summary>
        /// Accepts only non-empty rooted paths: "C:\out" passes, "out\report" and "" fail.
        /// </summary>
        private bool VerifyResults() {
            // The text is not trimmed. " " passes the empty check but then fails IsPathRooted.
            string textOutputDir = this.outputDirTextBox.Text;

            if ("".Equals(textOutputDir)) {
                return false;
            }
            // On Windows "\out" counts as rooted even without a drive, so it passes. "out\report"
            // does not.
            if (!System.IO.Path.IsPathRooted(textOutputDir)) {
                return false;
            }

            return true;
        }
	}
}
