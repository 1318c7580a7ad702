using System.Runtime.CompilerServices;

// The package's managed parts are reached by the IDE through the native half of this assembly;
// outside the IDE the host start plays that part.
[assembly: InternalsVisibleTo("Elrevia.Together.Tests")]
[assembly: InternalsVisibleTo("together")]
