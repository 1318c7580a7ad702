/*
 * Describes one audit list column: header text, id, WinForms header, and each message's display
 * name and sortable value.
 */
using System;
using System.Windows.Forms;
using com.elrevia.velbero.core.plugin.audit;

internal interface IAuditColumn 
{
	string Header {get;}
	string ColumnId {get;}
	string GetName (IAuditMessage message);
	IComparable GetValue (IAuditMessage message);
	ColumnHeader ColumnHeader {get;}
}
