namespace Elrevia.Together.DiagramBasics.Actions
{
    /// <summary>
    /// Represents the action priorities in the "diagram basics package"
    /// </summary>
    public struct DiagramLayoutActionPriorities
    {
        /// <summary>
        /// Layout actions are spaced by ten so that others can be inserted between them.
        /// </summary>
        public const int DO_FULL_LAYOUT = 10;
        public const int DO_ROUTE_ALL_LINKS = 20;
        public const int OPTIMIZE_ALL_SIZE = 30;
        public const int HIDE = 40;
        public const int SHOW_HIDE = 50;
    }
}
