using System;
using System.Windows.Forms;
using com.elrevia.velbero.core.plugin.audit;

internal class LineColumn : IAuditColumn
{
	private string header;

	private ColumnHeader columnHeader = new ColumnHeader();

	public LineColumn()
	{
		this.header = ResourceStrings.GetText("audit.table.column." + this.ColumnId);
		this.columnHeader.Text = this.Header;
		int width = ColumnSet.GetSavedWidth(this.ColumnId);
		this.columnHeader.Width = ((width == 0) ? 40 : width);
		this.columnHeader.TextAlign = HorizontalAlignment.Right;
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
			return "line";
		}
	}

	public string GetName(com.elrevia.velbero.core.plugin.audit.IAuditMessage message)
	{
		try
		{
			// Negative start lines leave the cell empty.
			if (message.getPosition() != null && message.getPosition().getStartLine() >= 0)
			{
				return "" + message.getPosition().getStartLine();
			}
		}
		catch (Exception)
		{
		}
		return "";
	}

	public IComparable GetValue(com.elrevia.velbero.core.plugin.audit.IAuditMessage message)
	{
		// Unlike the cell text, the sort key keeps negative lines, and a missing position or an
		// exception sorts as 0.
		try
		{
			if (message.getPosition() != null)
			{
				return message.getPosition().getStartLine();
			}
		}
		catch (Exception)
		{
		}
		return 0;
	}
}
