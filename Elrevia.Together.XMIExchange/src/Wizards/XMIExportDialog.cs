/*
 * Builds a fixed-size dialog that collects the export settings into an XMIExportProperties and, on
 * OK, runs the XMI 1.1 export with them. The constructor fills the controls from that object's
 * defaults. onOk copies the controls back into it and calls the static export, which any caller
 * can also use without the dialog. The chosen file name is also stored in
 * XMIModule.sessionExportFileName, so later dialogs in the session start from it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.XMIExchange.util;

namespace Elrevia.Together.XMIExchange.Wizards
{
	/// <summary>
	/// Export of a project to XMI: output file, encoding, the variant of XMI 1.1 and the extended
	/// properties.
	/// </summary>
	public class XMIExportDialog : Form
	{
		/// <summary>
		/// Variants offered, in list order: plain XMI 1.1 for UML 1.3, with the Unisys diagram
		/// extension, for Rational Rose, for TCC.
		/// </summary>
		public static readonly string[] VARIANTS = {
			"XMI 1.1 for UML 1.3", "XMI 1.1 for UML 1.3 (Unisys extension)",
			"XMI 1.1 for Rational Rose", "XMI 1.1 for Together ControlCenter" };

		private XMIExportProperties exportData = new XMIExportProperties();
		private TextBox fileName = new TextBox();
		private ComboBox encodings = new ComboBox();
		private ComboBox variants = new ComboBox();
		private CheckBox extended = new CheckBox();

		public XMIExportDialog(Entity project)
		{
			// The project must be set before setFileName(), because the default file name reads
			// the project name unless a session file name already exists.
			exportData.setProject(project);
			exportData.setFileName();
			Text = "XMI Export";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			ClientSize = new Size(460, 170);
			// getFileName() may swap the default for a fixed path in a developer environment, so
			// the box shows that path.
			fileName.Text = exportData.getFileName();
			encodings.DropDownStyle = ComboBoxStyle.DropDownList;
			encodings.Items.AddRange(XMIExportData.getEncodings());
			// The default display name is only preselected when getEncodings() listed it as
			// supported.
			encodings.SelectedItem = exportData.getEncoding();
			variants.DropDownStyle = ComboBoxStyle.DropDownList;
			variants.Items.AddRange(VARIANTS);
			// The selected index is passed on to export() as the variant, so list order must match
			// VARIANTS.
			variants.SelectedIndex = 0;
			extended.Text = "Extended XMI properties";
			Button browse = new Button();
			browse.Text = "...";
			browse.Click += new EventHandler(onBrowse);
			Button ok = new Button();
			ok.Text = "OK";
			ok.Click += new EventHandler(onOk);
			Button cancel = new Button();
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;
			AcceptButton = ok;
			CancelButton = cancel;
			place(new Label(), "File:", 10, 12, 60);
			place(fileName, null, 75, 10, 330);
			place(browse, null, 410, 9, 40);
			place(new Label(), "Encoding:", 10, 42, 60);
			place(encodings, null, 75, 40, 375);
			place(new Label(), "Format:", 10, 72, 60);
			place(variants, null, 75, 70, 375);
			place(extended, null, 75, 100, 375);
			place(ok, null, 290, 135, 75);
			place(cancel, null, 375, 135, 75);
		}

		/// <summary>
		/// Text is only set when given, so the text box and combo boxes keep their content. Each
		/// control gets its left edge, top and width, and rows sit 30 pixels apart.
		/// </summary>
		private void place(Control control, string text, int x, int y, int width)
		{
			if (text != null)
			{
				control.Text = text;
			}
			control.Location = new Point(x, y);
			control.Width = width;
			Controls.Add(control);
		}

		private void onBrowse(object sender, EventArgs e)
		{
			SaveFileDialog dialog = new SaveFileDialog();
			dialog.FileName = fileName.Text;
			dialog.Filter = "XMI files (*.xml;*.xmi)|*.xml;*.xmi|All files|*.*";
			if (dialog.ShowDialog(this) == DialogResult.OK)
			{
				fileName.Text = dialog.FileName;
			}
		}

		private void onOk(object sender, EventArgs e)
		{
			exportData.setFileName(fileName.Text);
			exportData.setEncoding((string)encodings.SelectedItem);
			// This is stored before the export runs, so the path stays the session default even
			// when the export fails.
			XMIModule.sessionExportFileName = fileName.Text;
			try
			{
				export(exportData, variants.SelectedIndex, extended.Checked);
				DialogResult = DialogResult.OK;
			}
			catch (CancelException)
			{
				DialogResult = DialogResult.Cancel;
			}
			catch (System.Exception exception)
			{
				MessageBox.Show(this, exception.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Runs the export with the settings given: the variant is an index into VARIANTS.
		/// </summary>
		public static void export(XMIExportProperties data, int variant, bool extendedProperties)
		{
			// This must come first: XMI11Export.run reads the settings back through
			// InterchangeUtils.getExportData().
			InterchangeUtils.setExportData(data);
			XMI11Export.setExportExtendedXMI(extendedProperties);
			// Index 0 passes all three flags as false. Index 2, for example, gives (false, true,
			// false), the Rose flag.
			XMI11Export.export(data.getFileName(), variant == 1, variant == 2, variant == 3, null);
		}
	}
}
