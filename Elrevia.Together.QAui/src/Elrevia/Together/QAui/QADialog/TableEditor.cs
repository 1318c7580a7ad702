/*
 * Edits a list parameter in the parameters grid: a modal table of the list's entries (name and
 * value). On OK the values go back into the entries and the edited text is the entries joined as
 * name or name=value, separated by ';'.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using Elrevia.Together.QAui.Core.Registry;

namespace Elrevia.Together.QAui.QADialog
{
    public class TableEditor : UITypeEditor
    {
        private CommonParameter parameter;
        private Control owner;

        public TableEditor(CommonParameter parameter, Control owner)
        {
            this.parameter = parameter;
            this.owner = owner;
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            using (Form form = new Form())
            {
                DataGridView grid = new DataGridView();
                grid.Dock = DockStyle.Fill;
                // Adding and deleting rows are both blocked, so row i always matches entry i when
                // the values are read back below.
                grid.AllowUserToAddRows = false;
                grid.AllowUserToDeleteRows = false;
                grid.Columns.Add("name", parameter.DisplayName);
                grid.Columns.Add("value", "");
                // Only the value column can be edited; names come from the entries and are not
                // read back.
                grid.Columns[0].ReadOnly = true;
                for (int i = 0; i < parameter.Count; i++)
                    grid.Rows.Add(parameter[i].Name, parameter[i].Value);
                Button ok = new Button();
                ok.Text = "OK";
                // In a modal form, setting DialogResult on the button closes the dialog with OK
                // when it is clicked.
                ok.DialogResult = DialogResult.OK;
                ok.Dock = DockStyle.Bottom;
                form.Controls.Add(grid);
                form.Controls.Add(ok);
                form.AcceptButton = ok;
                form.Text = parameter.DisplayName;
                // Closing the dialog any other way returns the original value and leaves every
                // entry unchanged.
                if (form.ShowDialog(owner) != DialogResult.OK)
                    return value;
                string text = "";
                for (int i = 0; i < parameter.Count; i++)
                {
                    CommonParameter entry = parameter[i];
                    // A cell value that is not a string is stored as null.
                    entry.Value = grid.Rows[i].Cells[1].Value as string;
                    // For example, entries a with value "1" and b with an empty value give
                    // "a=1;b". With no entries the text is "".
                    text += (i == 0 ? "" : ";") + entry.Name;
                    if (entry.Value != null && entry.Value.Length > 0)
                        text += "=" + entry.Value;
                }
                // The joined text is stored on the parameter and also returned as the grid's new
                // value.
                parameter.Value = text;
                return text;
            }
        }
    }
}
