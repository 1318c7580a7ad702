/// <summary>
/// Front door to the pattern registry and the shortcut repository that the plug-in publishes when
/// it loads.
/// </summary>
internal class PatternRegistry
{
	private static IPatternRegistry s_objRegistry;
	private static IShortcutRepository s_objShortcutRepository;

	public static IPatternRegistry GetRegistry()
	{
		return s_objRegistry;
	}

	public static void SetRegistry(IPatternRegistry objRegistry)
	{
		s_objRegistry = objRegistry;
	}

	public static IShortcutRepository GetShortcutRepository()
	{
		return s_objShortcutRepository;
	}

	public static void SetShortcutRepository(IShortcutRepository objRepository)
	{
		s_objShortcutRepository = objRepository;
	}
}
