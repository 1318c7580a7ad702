/*
 * States of a list model item: leaf, collapsed or expanded.
 */
using System.Windows.Forms;

namespace Elrevia.Together.QAui.Core.ListModel
{
	public enum ItemState {LEAF = 0, COLLAPSED = 1, EXPANDED = 2}
}
