/*
 * States a list item can take: leaf, collapsed or expanded.
 */
namespace Elrevia.Together.QAui.Core.ListModel
{
	internal enum ItemState {
		LEAF,
		COLLAPSED,
		EXPANDED
	}
}
