/*
 * Describes one list column: its header text, id and column header control, plus the display text
 * and comparable value for each audit message.
 */
using System;
using System.Windows.Forms;
using com.elrevia.velbero.core.audit;

namespace Elrevia.Together.QAui.Core.ListModel {
    internal interface Column {
        String Header { get; }
        String Id { get; }
        String GetName(IAuditMessage message);
        IComparable GetValue(IAuditMessage message);
        ColumnHeader ColumnHeader { get; }
    }
}
