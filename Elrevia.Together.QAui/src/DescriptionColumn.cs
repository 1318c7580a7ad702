/*
 * Supplies the "description" column, which shows and sorts by the message text, with a localized
 * header and a width that is either saved or 200 by default.
 */
using System;
using System.Windows.Forms;
using com.elrevia.velbero.core.plugin.audit;

internal class DescriptionColumn : IAuditColumn
{
	private string header;

	private ColumnHeader columnHeader = new ColumnHeader();

	public DescriptionColumn()
	{
		this.header = ResourceStrings.GetText("audit.table.column." + this.ColumnId);
		this.columnHeader.Text = this.Header;
		int width = ColumnSet.GetSavedWidth(this.ColumnId);
		this.columnHeader.Width = ((width == 0) ? 200 : width);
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
			return "description";
		}
	}

	public string GetName(com.elrevia.velbero.core.plugin.audit.IAuditMessage message)
	{
		// An exception from the message yields an empty string; otherwise whatever the message
		// text returns is passed through.
		try
		{
			return message.getMessage();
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
