/*
 * Gives callers an IStaticAnalyzer without referencing the internal core namespace. The only
 * method returns whatever StaticAnalyzer.getInstance returns, and the private constructor blocks
 * instances.
 */
namespace com.elrevia.velbero.core.misc
{
    /// <summary> 
    /// Create objects from specific modules.
    /// </summary>
    public sealed class Factory
    {
        private Factory()
        {
        }

        /// <summary> 
        /// Retrieve a static analyzer.
        /// </summary>
        /// <returns>Static source code analyzer.</returns>
        public static IStaticAnalyzer getStaticAnalyzer()
        {
            return com.elrevia.velbero.@internal.core.StaticAnalyzer.getInstance();
        }
    }
}
