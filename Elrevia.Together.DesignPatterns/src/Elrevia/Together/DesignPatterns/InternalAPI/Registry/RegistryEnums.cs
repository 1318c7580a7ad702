/*
 * Enumerations classifying registry patterns by category, goal and type, and shortcut entries as
 * pattern or folder.
 */
namespace Elrevia.Together.DesignPatterns.InternalAPI.Registry
{
	public enum PatternCategory : int
	{
		Unused = 0,
		Class = 1,
		Link = 2,
		Member = 3,
	}

	public enum PatternGoal : int
	{
		SourceCode = 0,
		Design = 1,
	}

	public enum PatternShortcutType : int
	{
		Shortcut = 0,
		/// <summary>
		/// Pattern is an alias of Shortcut, and both are 0.
		/// </summary>
		Pattern = Shortcut,
		Folder = 1,
	}

	public enum PatternType : int
	{
		CodeTemplate = 0,
		DesignTemplate = 1,
		CodePattern = 2,
	}
}
