namespace com.elrevia.velbero.audit.dc
{
    using AptStatement = com.elrevia.velbero.apt.AptStatement;

    /// <summary>   Basic implementation of an AptTree wrapper class for individual AptTree elements.
    /// 
    /// Basically the AptTree class is used as a wrapper class that has the sole purpose
    /// of holding the individual trees that built upp the individual AptStatements in
    /// a multi set. The trees stored are mapped upon the statements one for one.
    /// The extra information it has about depth and weight is used to manage each
    /// individual tree when placing it into the class structure defined in the 
    /// AptMatcher class. The hash field is used to calculate
    /// a table cell for storage of the trees.
    /// </summary>
    /// <seealso cref="AptMatcher">
    /// </seealso>
    public class AptTree
    {
        // The congruence class for this node
        public AptCongruentClass cclass;
        
        // Reference to the matcher this node is part of.
		public AptMatcher matcher;
        
        // A pointer to the tree (top node coincides with tree component) in
        //  the tree stored in this wrapper.
        public AptStatement tree;
        
        // The hash value of the tree.
        public long hash;
        
        // The parent of this AptTree - null if root.
        public AptTree parent;
        
        // some measurements to know the significance of the node
        public int depth, weight;
        
        
        public AptTree(AptMatcher matcher, AptTree parent, AptStatement tree)
        {
            
            // A single node starts at depth 1 and weight 1.
            depth = 1;
            weight = 1;
            
            // The matcher - used to match ---> trees in.
            this.matcher = matcher;
            // The parent - to have access to provide the match method with statements.
            this.parent = parent;
            // The tree - to hold the real node value;
            this.tree = tree;
        }
        
        /// <summary>   Tests if this wrapper is equal to the other wrapper. </summary>
        /// <param name="t">    the other wrapper
        /// </param>
        /// <returns>   true if this wrapper is equal to the other wrapper, false otherwise
        /// </returns>
        public virtual bool match(AptTree t)
        {
            // The cheap hash test runs first, so the full strict tree walk happens only on equal
            // hashes.
            if (hash != t.hash)
                return false;
            
            // Always uses STRICT mode, whatever mode the matcher is otherwise using.
            return matcher.matchTree(tree, t.tree, AptMatcher.STRICT);
        }
    }
}
