/*
 * Tree node kinds. UNKNOWN is -1 and the rest count up from zero: NAMESPACE 0, CLASS 1, METHOD 2,
 * PROJECT 3.
 */
namespace Elrevia.Together.QAui.Core.TreeModel
{
	internal enum NodeType
	{
		UNKNOWN = -1,
		NAMESPACE = 0,
		CLASS,
		METHOD,
		PROJECT
	}
}
