/*
 * Walks a tree depth-first. Each non-null node goes first to an optional wrapped visitor and then
 * into its children with this walker, so the wrapped visitor sees parents before their children.
 */
namespace com.elrevia.velbero.apt
{
    /// <summary> 
    /// AST Visitor. This implementation of <code>AptVisitor</code> visits every node in AST
    /// recursively.
    /// </summary>
    public class AptRecursiveVisitor : AptVisitor
    {
        /// <summary> 
        /// The visitor to be notified about visiting actual nodes.
        /// </summary>
        private AptVisitor visitor;

        /// <summary> 
        /// Create a new recursive visitor.
        /// </summary>
        /// <param name="visitor">The visitor to be notified about visiting actual nodes.</param>
        public AptRecursiveVisitor(AptVisitor visitor)
        {
            this.visitor = visitor;
        }

        public AptRecursiveVisitor()
        {
            visitor = null;
        }

        public override void visit(AptObject @object)
        {
            if (@object != null)
            {
                if (visitor != null)
                {
                    @object.visit(visitor);
                }
                // Children are visited with this walker, not the wrapped one, which keeps the
                // recursion going; the inherited typed visit methods all end in visit(AptObject),
                // so any of them called on this walker lands here.
                @object.visitChildren(this);
            }
        }
    }
}
