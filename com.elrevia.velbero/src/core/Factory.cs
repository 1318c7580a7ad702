namespace com.elrevia.velbero.core
{
	
	/// <summary> 
    /// This class provides a canonical way to create objects that allow a client program to manage static analysis, and the plugin mechanism for informing VELBERO about plugins that have been "plugged in" to VELBERO functionality.
	/// Use these methods to obtain an interface implementation that lets a client manipulate static analysis, or to get an instance of a VELBERO plugin handler (see IPluginHandler and its implementors).
	/// <br /><br />
	/// 
	/// The client does NOT have to know about the actual implementing class to get an instance of it.
	/// </summary>
	/// <version>  VELBERO 1.45</version>
	/// <since>    VELBERO 1.2 </since>
    public sealed class Factory
    {

        /// <summary>
        /// Only static members, so no instances are created.
        /// </summary>
        private Factory()
        {
        }

		
        /// <summary> 
        /// Obtain an interface that allows the client to send compilation units to be analyzed. The object returned is the StaticAnalyzer
        /// </summary>
        /// <returns> An interface providing static analysis capabilities.</returns>
        /// <see> StaticAnalyzer</see>
        /// <see> IStaticAnalyzer</see>
        public static IStaticAnalyzer getStaticAnalyzer()
        {
            // Returns the shared StaticAnalyzer instance, so callers that configure or run it
            // affect every other caller.
            return com.elrevia.velbero.@internal.core.StaticAnalyzer.getInstance();
        }
		
    }
}
