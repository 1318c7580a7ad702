namespace Elrevia.Together.DiagramBasics.Actions
{
    /// <summary>
    /// Represents the action priorities in the "diagram basics package"
    /// </summary>
    public struct DiagramSelectActionPriorities
    {
        public const int OPEN_SOURCE = 2;
        public const int SELECT_IN_MODEL_VIEW = 10;
        /// <summary>
        /// Routing selected links and routing one link share priority 20, so their relative order
        /// is not fixed by these values.
        /// </summary>
        public const int DO_ROUTE_SEL_LINKS = 20;
        public const int DO_ROUTE_LINK = 20;
        public const int OPTIMIZE_SELECTED_SIZE = 30;

    }
}
