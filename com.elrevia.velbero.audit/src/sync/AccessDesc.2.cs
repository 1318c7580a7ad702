/*
 * One recorded access to a field: the accessing method, the source position, attribute flags and
 * the monitors held. Accesses are chained into a singly linked list through next.
 */
namespace com.elrevia.velbero.audit.sync {
    using com.elrevia.velbero.apt;

    public class AccessDesc {
        public AccessDesc next;
        public MethodDesc accessor;
        public AptPosition @ref;
        /// <summary>
        /// Bit flags from A_SELF and A_LVALUE, which can be combined with |.
        /// </summary>
        public int attr;
        public GraphVertex[] monitors;

        public const int A_SELF      = 0x01; // this.field
        public const int A_LVALUE    = 0x02; // lvalue

        public AccessDesc(MethodDesc accessor, VertexList monitors,
                        int attr, AptPosition @ref, AccessDesc next) {
            this.next     = next;
            this.attr     = attr;
            this.@ref     = @ref;
            this.accessor = accessor;
            this.monitors = monitors.toArray();
        }
    }
}
