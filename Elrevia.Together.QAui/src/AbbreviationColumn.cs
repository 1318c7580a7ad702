/*
 * Supplies the "abbr" audit table column, whose cell text and sort key are both the id of the
 * analyzer that produced a message. Its header text is localized, and its width comes from
 * ColumnSet's saved widths or defaults to 60.
 */
using System;
using System.Windows.Forms;
using com.elrevia.velbero.core.plugin.audit;

internal class AbbreviationColumn : IAuditColumn
{
	private string header;

	private ColumnHeader columnHeader = new ColumnHeader();

	public AbbreviationColumn()
	{
		this.header = ResourceStrings.GetText("audit.table.column." + this.ColumnId);
		this.columnHeader.Text = this.Header;
		// A saved width of 0 means no width was stored for this id, so the default applies.
		int width = ColumnSet.GetSavedWidth(this.ColumnId);
		this.columnHeader.Width = ((width == 0) ? 60 : width);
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
			return "abbr";
		}
	}

	public string GetName(com.elrevia.velbero.core.plugin.audit.IAuditMessage message)
	{
		// An exception from the message or analyzer, or a null analyzer, yields an empty string
		// instead of stopping row creation.
		try
		{
			if (message.getAnalyzer() != null)
			{
				return message.getAnalyzer().getId();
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
