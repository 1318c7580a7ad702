/*
 * Asks for an XMI file, reads the encoding from its XML declaration and maps it to the Java name
 * the importer needs. When that encoding is not supported, the user can pick another one. The file
 * and encoding then go into an XMIImportData and on to XMI11Import.importXMI.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.XMIExchange.util;

namespace Elrevia.Together.XMIExchange.Wizards
{
	/// <summary>
	/// Import of an XMI file into a project; a file in an encoding that cannot be read is offered
	/// the choice of another one.
	/// </summary>
	public class XMIImportDialog : Form
	{
		private Entity project;
		private TextBox fileName = new TextBox();

		public XMIImportDialog(Entity project)
		{
			this.project = project;
			Text = "XMI Import";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			ClientSize = new Size(460, 80);
			Label label = new Label();
			label.Text = "File:";
			label.Location = new Point(10, 12);
			label.Width = 60;
			fileName.Location = new Point(75, 10);
			fileName.Width = 330;
			Button browse = new Button();
			browse.Text = "...";
			browse.Location = new Point(410, 9);
			browse.Width = 40;
			browse.Click += new EventHandler(onBrowse);
			Button ok = new Button();
			ok.Text = "OK";
			ok.Location = new Point(290, 45);
			ok.Click += new EventHandler(onOk);
			Button cancel = new Button();
			cancel.Text = "Cancel";
			cancel.Location = new Point(375, 45);
			cancel.DialogResult = DialogResult.Cancel;
			AcceptButton = ok;
			CancelButton = cancel;
			Controls.AddRange(new Control[] { label, fileName, browse, ok, cancel });
		}

		private void onBrowse(object sender, EventArgs e)
		{
			OpenFileDialog dialog = new OpenFileDialog();
			dialog.Filter = "XMI files (*.xml;*.xmi)|*.xml;*.xmi|All files|*.*";
			if (dialog.ShowDialog(this) == DialogResult.OK)
			{
				fileName.Text = dialog.FileName;
			}
		}

		private void onOk(object sender, EventArgs e)
		{
			XMIImportData data = new XMIImportData(project, fileName.Text);
			try
			{
				string declared = readEncoding(fileName.Text);
				// Example: a declared "UTF8" matches the Java column in findStandardEncoding,
				// which gives "UTF-8" when either name is supported, and getEncodingForJava turns
				// that back into "UTF8" or "UTF-8". An unlisted name passes through unchanged, and
				// a file with no declaration gives null.
				string encoding = declared == null ? null : XMIExportData.getEncodingForJava(XMIExportData.findStandardEncoding(declared) ?? declared);
				// Only a named but unsupported encoding asks the user. A null encoding goes on to
				// the import as it is.
				if (encoding != null && !InterchangeUtils.isSupportedEncoding(encoding))
				{
					ChangeEncoding change = new ChangeEncoding(declared, XMIExportData.getDefaultEncoding());
					if (change.ShowDialog(this) != DialogResult.OK)
					{
						// Closing the choice without OK ends the handler without importing, and
						// this dialog stays open.
						return;
					}
					encoding = XMIExportData.getEncodingForJava(change.getEncoding());
				}
				data.setEncoding(encoding);
				XMI11Import.importXMI(data);
				DialogResult = DialogResult.OK;
			}
			catch (System.Exception exception)
			{
				// Errors from reading the file, including a missing file, and from the import are
				// shown here, and the dialog stays open.
				MessageBox.Show(this, exception.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// The encoding named in the file's XML declaration, or null.
		/// </summary>
		public static string readEncoding(string file)
		{
			using (System.Xml.XmlTextReader reader = new System.Xml.XmlTextReader(new System.IO.StreamReader(file)))
			{
				// Namespace handling and DTD processing are off, so reading the first node does
				// not depend on the rest of the file.
				reader.Namespaces = false;
				reader.DtdProcessing = System.Xml.DtdProcessing.Ignore;
				// Only the first node is read. A file that does not start with a declaration, or a
				// declaration without an encoding attribute, gives null.
				reader.Read();
				return reader.NodeType == System.Xml.XmlNodeType.XmlDeclaration ? reader.GetAttribute("encoding") : null;
			}
		}
	}
}
