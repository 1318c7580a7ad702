using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Elrevia.Together.Tests")]
