/*
 * Supplies the "folder" column, which shows and sorts by the message's full file path, with a
 * localized header and a width that is either saved or 100 by default.
 */
using System;
using System.Windows.Forms;
using com.elrevia.velbero.core.plugin.audit;

internal class FolderColumn : IAuditColumn
{
	private string header;

	private ColumnHeader columnHeader = new ColumnHeader();

	public FolderColumn()
	{
		this.header = ResourceStrings.GetText("audit.table.column." + this.ColumnId);
		this.columnHeader.Text = this.Header;
		int width = ColumnSet.GetSavedWidth(this.ColumnId);
		this.columnHeader.Width = ((width == 0) ? 100 : width);
	}

	public string Header
	{
		get
		{
			return this.header;
		}
	}

	public ColumnHeader ColumnHeader
	{
		get
		{
			return this.columnHeader;
		}
	}

	public string ColumnId
	{
		get
		{
			return "folder";
		}
	}

	public string GetName(com.elrevia.velbero.core.plugin.audit.IAuditMessage message)
	{
		// A missing position, a null path or an exception gives an empty string, so this method
		// never returns null.
		try
		{
			if (message.getPosition() != null)
			{
				string filePath = message.getPosition().getFilePath();
				if (filePath != null)
				{
					return filePath;
				}
			}
		}
		catch (Exception)
		{
		}
		return "";
	}

	public IComparable GetValue(com.elrevia.velbero.core.plugin.audit.IAuditMessage message)
	{
		return this.GetName(message);
	}
}
