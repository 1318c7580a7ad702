using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Elrevia.Together.Tests")]
[assembly: InternalsVisibleTo("together")]
