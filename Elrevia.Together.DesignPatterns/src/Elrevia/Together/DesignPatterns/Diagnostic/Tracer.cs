namespace Elrevia.Together.DesignPatterns.Diagnostic
{
	/// <summary> Tells whether this is a debug build, which shows the pattern tools meant for development </summary>
	internal static class Tracer
	{
#if DEBUG
		public const bool Debug = true;
#else
		public const bool Debug = false;
#endif
	}
}
