/*
 * Supplies the "severity" column. The cell shows a localized name for codes 0 to 3 and the bare
 * number otherwise, while sorting uses the numeric code, so order follows severity and not the
 * name. Width is saved or 40 by default.
 */
using System;
using System.Windows.Forms;
using com.elrevia.velbero.core.plugin.audit;

internal class SeverityColumn : IAuditColumn
{
	/// <summary>
	/// Localized names, looked up once for the type and shared by every instance.
	/// </summary>
	private static string infoText = ResourceStrings.GetText("audit.severity.Info");

	private static string warningText = ResourceStrings.GetText("audit.severity.Warning");

	private static string errorText = ResourceStrings.GetText("audit.severity.Error");

	private static string fatalText = ResourceStrings.GetText("audit.severity.Fatal");

	private string header;

	private ColumnHeader columnHeader = new ColumnHeader();

	public SeverityColumn()
	{
		this.header = ResourceStrings.GetText("audit.table.column." + this.ColumnId);
		this.columnHeader.Text = this.Header;
		int width = ColumnSet.GetSavedWidth(this.ColumnId);
		this.columnHeader.Width = ((width == 0) ? 40 : width);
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
			return "severity";
		}
	}

	public string GetName(com.elrevia.velbero.core.plugin.audit.IAuditMessage message)
	{
		try
		{
			switch (message.getSeverity())
			{
			case 0:
				return SeverityColumn.infoText;
			case 1:
				return SeverityColumn.warningText;
			case 2:
				return SeverityColumn.errorText;
			case 3:
				return SeverityColumn.fatalText;
			}
			// Codes outside 0 to 3, e.g. 7, are shown as the digits "7"; an exception gives an
			// empty cell.
			return "" + message.getSeverity();
		}
		catch (Exception)
		{
		}
		return "";
	}

	public IComparable GetValue(com.elrevia.velbero.core.plugin.audit.IAuditMessage message)
	{
		try
		{
			// An exception sorts as 0, the same as the first code.
			return message.getSeverity();
		}
		catch (Exception)
		{
		}
		return 0;
	}
}
