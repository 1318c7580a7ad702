namespace Elrevia.Together.DiagramBasics.Actions
{
    /// <summary>
    /// Represents the action priorities in the "diagram basics package"
    /// </summary>
    public struct DiagramEditActionPriorities
    {
        /// <summary>
        /// Paste shortcut (35) comes before delete from view (45), which comes before select all
        /// (50). The order follows the value, not the listing.
        /// </summary>
        public const int DELETE_FROM_VIEW = 45;
        public const int PASTE_SHORTCUT = 35;
        public const int SELECT_ALL = 50;
    }
}
