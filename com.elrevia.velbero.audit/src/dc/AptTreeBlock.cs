namespace com.elrevia.velbero.audit.dc
{
    using AptStatement = com.elrevia.velbero.apt.AptStatement;
    /// <summary>   AptTreeBlock Class.
    /// 
    /// Represents a stored block in the process tree.
    /// </summary>
    public class AptTreeBlock : AptTree
    {
        // an ordered array of the statement blocks
        public AptTree[][] stmts;
        
        public AptTreeBlock(AptMatcher matcher, AptTree parent, AptStatement tree) : base(matcher, parent, tree)
        {
        }
        
        /// <summary>   Tests if this wrapper is equal to the other wrapper. </summary>
        /// <param name="t">    the other wrapper
        /// </param>
        /// <returns>   true if this wrapper is equal to the other wrapper, false otherwise
        /// </returns>
        public override bool match(AptTree t)
        {
            // A block never matches a plain tree, even if both hashes are equal.
            if (!(t is AptTreeBlock))
                return false;
            
            AptTreeBlock block = (AptTreeBlock) t;
            
            if (hash != block.hash)
                return false;
            
            
            // Test whether the statements have the same size
            if (stmts.Length != block.stmts.Length)
                return false;
            
            
            // All row lengths must agree before the reordering loop, which relies on equal
            // lengths.
            for (int i0 = 0; i0 < stmts.Length; i0++)
            {
                if (stmts[i0].Length != block.stmts[i0].Length)
                    return false;
            }
            
            // Reorder the trees of the other block so that they line up with the trees of this block.
            for (int i = 0; i < stmts.Length; i++)
            {
                // The trees in the block should be order so that x0 is in the right order with y0, (in the mappings)
                for (int j = 0; j < stmts[i].Length; j++)
                {
                    bool found = false;
                    // Only positions from j onward are searched, so trees already lined up are not
                    // moved again.
                    for (int k = j; k < stmts[i].Length && !found; k++)
                    {
                        if (stmts[i][j].hash == block.stmts[i][k].hash && matcher.matchTree(stmts[i][j].tree, block.stmts[i][k].tree, AptMatcher.STRICT))
                        {
                            AptTree temp = block.stmts[i][k];
                            // Swaps into place inside the other block's own arrays, so a
                            // successful or failed match leaves that block reordered.
                            block.stmts[i][k] = block.stmts[i][j];
                            block.stmts[i][j] = temp;
                            found = true;
                        }
                    }
                    // no valid mappings were found
                    if (!found)
                        return false;
                }
            }
            
            // All statement blocks matches.
            return true;
        }
    }
}
