namespace com.elrevia.velbero.audit.dc
{
    using System;
    
    using AptCompoundStatement = com.elrevia.velbero.apt.AptCompoundStatement;
    using AptDeclaration = com.elrevia.velbero.apt.AptDeclaration;
    using AptDeclarationStatement = com.elrevia.velbero.apt.AptDeclarationStatement;
    using AptExpression = com.elrevia.velbero.apt.AptExpression;
    using AptLiteralExpression = com.elrevia.velbero.apt.AptLiteralExpression;
    using AptObject = com.elrevia.velbero.apt.AptObject;
    using AptPosition = com.elrevia.velbero.apt.AptPosition;
    using AptStatement = com.elrevia.velbero.apt.AptStatement;
    using AptType = com.elrevia.velbero.apt.AptType;
    using AptVariable = com.elrevia.velbero.apt.AptVariable;
    using AptVariableAccessExpression = com.elrevia.velbero.apt.AptVariableAccessExpression;
    
    /// <summary>   This class is used to store a collection of trees with hashcodes.
    /// 
    /// 
    /// Initially all the trees are stored as scattered individual entries
    /// in a hash table but once the optimization has started this structure
    /// is refined into congruence classes as can be seen in the data structure
    /// below.
    /// 
    ///  HashTable[8191] --- CClass 
    ///             |--- CClass
    ///             |       :
    ///             |--- CClass  -  AptTree
    ///             |
    ///                |- AptTree
    ///                |- AptTree
    ///                |- AptTree
    ///                |- AptTree
    ///  Each class of equivalent Aptrees 
    ///   Each Aptree containing the original tree in the first level.
    ///  The table containing all classes 
    /// </summary>
    public partial class AptMatcher
    {
        // The different match modes.
        
        /// <summary>   Two trees are identical if there are identical (same pointers)
        /// 
        /// In this mode a program is searched for code segments that could
        /// in theory lead to common subexpression elimination.
        /// </summary>
        public const int IDENTICAL = 0;
        
        /// <summary>   Two trees are strict equal if all identifiers in them are
        /// used in exactly the same way
        /// 
        /// In this mode a program is searched for code segments where loops
        /// could be merged if theyr not were
        /// </summary>
        public const int STRICT = 1;
        
        /// <summary>   Two trees are equal if their identifiers are different but
        /// if there is a common bijection between the two trees
        /// 
        /// In this mode a mode is searched for congruent code segments, like x=x+3 and y=y+3,
        /// due to propagation occurings in programs with C type of languages these code segments
        /// may occur frequently. 
        /// </summary>
        public const int FUZZY = 2;
        
        /// <summary>   Complexity measure. greater or equal must at least be this complex </summary>
        private int minDepth;
        
        /// <summary>   Complexity measure. greater or equal must at least be this complex </summary>
        private int minWeight;

        /// <summary>   used in func link - matches a source with a sink </summary>
        private int[][] parallel;

        /// <summary>   AptTree/AptCongruentClass hash table </summary>
        private java.util.LinkedList[] buckets;

        /// <summary>   The source in a parallel test </summary>
        private APTDAG src;

        /// <summary>   The sink in a parallel test </summary>
        private APTDAG snk;

        /// <summary>   HashMap of matched variables </summary>
        private java.util.HashMap lVariables;
        
        /// <summary>   HashMap of matched variables </summary>
        private java.util.HashMap rVariables;

        /// <summary>   A table of all statement blocks.
        /// All keys are compound statements and the value
        /// for each block is its AptTreeBlock.
        /// </summary>
        private java.util.HashMap trackedBlocks;
        
        public AptMatcher(int minDepth, int minWeight)
        {
            int i;
            
            // 8191 buckets; updateTable takes the hash modulo this same literal, so the two must
            // change together.
            buckets = new java.util.LinkedList[8191];
            
            lVariables = new java.util.HashMap();
            rVariables = new java.util.HashMap();
            trackedBlocks = new java.util.HashMap();
            
            for (i = 0; i < buckets.Length; i++)
            {
                // Every bucket exists from the start, so updateTable, print and the iterator never
                // meet a null list.
                buckets[i] = new java.util.LinkedList();
            }
            
            this.minDepth = minDepth;
            this.minWeight = minWeight;
        }
        
        /// <summary>   Clears the data structure.
        /// 
        /// Initializes/clears all the
        /// data structures used for storage and counting of the given elements.
        /// It is only necessary to call this method if you want to reuse the
        /// same instance for many AptTrees. This method removes all traces of
        /// the previous AptTrees added to this class.</summary>
        public virtual void  clear()
        {
            
            int i;
            // The buckets are emptied but kept, so the table size is unchanged; lVariables and
            // rVariables are not cleared here.
            for (i = 0; i < buckets.Length; i++)
            {
                buckets[i].clear();
            }
            
            // Blocks from the previous trees are dropped, so block matching only sees blocks added
            // after the clear.
            trackedBlocks.clear();
            
        }
        
        /// <summary>   Puts the specified tree into aprioriate cells by using its hashcode.
        /// 
        /// </summary>
        /// <param name="tree">  the tree to add
        /// 
        /// </param>
        /// <returns>   All AptTree elements are stored in a hashtable and put into congruence classes.
        /// 
        /// 
        /// </returns>
        public virtual AptTree processTree(AptObject tree, bool fillTable)
        {
            return processTree(null, null, tree, fillTable, true, false);
        }
        
        /// <summary>   Adds an APT tree to the table of unique APT trees with subclasses.
        /// 
        /// </summary>
        /// <param name="aptTree">  the tree
        /// 
        /// </param>
        private void  updateTable(AptTree aptTree)
        {
            // Masking with Int64.MaxValue clears the sign bit so the remainder is never negative;
            // for example, a hash of -1 becomes Int64.MaxValue and lands in a cell from 0 to 8190.
            int cell = (int) ((aptTree.hash & System.Int64.MaxValue) % (System.Int64) 8191);
            
            java.util.LinkedList list = buckets[cell];
            
            java.util.Iterator iterator = list.iterator();
            while (iterator.hasNext())
            {
                AptCongruentClass congClass = ((AptCongruentClass) iterator.next());
                // Only classes in the same bucket are tried; a tree joins the first one whose
                // representative matches.
                if (congClass.match(aptTree))
                {
                    congClass.add(aptTree);
                    return ;
                }
            }
            
            AptCongruentClass newCClass = new AptCongruentClass(aptTree);
            // No class matched, so the tree starts a new class of its own and becomes its
            // representative.
            list.add(newCClass);
            // The constructor does not set the back reference for the representative, so it is set
            // here.
            aptTree.cclass = newCClass;
        }
        
        /// <summary>   Less strict match between trees when replacement might be used. </summary>
        /// <param name="t1">   The first tree.
        /// </param>
        /// <param name="t2">    The second tree.
        /// </param>
        /// <param name="mode">  The mode for comparison. 
        /// </param>
        public virtual bool matchTree(AptObject t1, AptObject t2, int mode)
        {
            // Exception if two constants have the same value but due to propagation
            // of compile time constants we need to supply with a more perpahs overly
            // liberal match method. -- relaxed match.
            if (mode != IDENTICAL && t1 is AptExpression && t2 is AptExpression)
            {
                AptExpression one = ((AptExpression) t1);
                AptExpression two = ((AptExpression) t2);
                
                // Outside IDENTICAL mode two constants of the same type match whatever their
                // values, so 3 and 4 are treated alike.
                if (one.isConstant() && two.isConstant() && one.getType() == two.getType())
                    return true;
            }

            // Nodes of different kinds never match; every branch below may assume both sides share
            // a kind.
            if (t1.getKind() != t2.getKind())
            {
                return false;
            }
            else if (t1 is AptLiteralExpression)
            {
                // Literal values are compared only in IDENTICAL mode; other modes accept any
                // literal of the same kind.
                if (mode == IDENTICAL && !t1.Equals(t2))
                    return false;
            }
            else if (t1 is AptDeclaration)
            {
                // Declarations must be the same object in every mode, so declaring different names
                // never matches here.
                if (t1 != t2)
                    return false;
            }
            else if (t1 is AptVariableAccessExpression)
            {
                AptVariable leftVar = ((AptExpression) t1).getReferencedVariable();
                AptVariable rightVar = ((AptExpression) t2).getReferencedVariable();
                
                // Accessed variables only need equal types here; consistent renaming is checked
                // later by matchStructure.
                if (leftVar == null || rightVar == null || !leftVar.getType().Equals(rightVar.getType()))
                    return false;
            }
            else if (t1 is AptExpression)
            {
                AptDeclaration d1 = ((AptExpression) t1).getReferencedDeclaration();
                AptDeclaration d2 = ((AptExpression) t2).getReferencedDeclaration();
                // Calls and other references must point to the same declaration, for example the
                // same method.
                if (d1 != d2)
                    return false;
            }
            else if (t1 is AptDeclarationStatement)
            {
                AptDeclaration[] d1 = ((AptDeclarationStatement) t1).getDeclarations();
                AptDeclaration[] d2 = ((AptDeclarationStatement) t2).getDeclarations();
                
                if (d1.Length != d2.Length)
                    return false;
                for (int i = 0; i < d1.Length; i++)
                {
                    // Declarations are compared by position; the same declarations listed in
                    // another order do not match.
                    if (d1[i].getKind() != d2[i].getKind())
                        return false;
                    if (d1[i] is AptVariable)
                    {
                        AptType t1Type = ((AptVariable) d1[i]).getType();
                        AptType t2Type = ((AptVariable) d2[i]).getType();
                        if (t1Type == null || t2Type == null || !t1Type.Equals(t2Type))
                            return false;
                    }
                }
            }
            else if (t1 is AptCompoundStatement) // Strict match for "blocks"
            {
                // Blocks are compared through their stored block wrappers; a block never entered
                // in trackedBlocks matches nothing.
                AptTree t1Block = (AptTree) trackedBlocks.get(t1);
                AptTree t2Block = (AptTree) trackedBlocks.get(t2);
                
                
                if (t1Block == null || t2Block == null)
                    return false;
                else
                    return t1Block.match(t2Block);
            }
            
            AptObject[] objs1 = t1.getChildren();
            AptObject[] objs2 = t2.getChildren();

            // Different numbers of children fail here, before any child is indexed.
            if (objs1.Length != objs2.Length)
                return false;

            for (int i = 0; i < objs1.Length; i++)
            {
                if (!matchTree(objs1[i], objs2[i], mode))
                {
                    return false;
                }
            }
            
            return true;
        }

        /// <summary>   Compare objects from two different statements.
        /// 
        /// </summary>
        /// <param name="t1">   statement one
        /// </param>
        /// <param name="t2">   statement two
        /// </param>
        /// <returns>   true if identical, false otherwise
        /// </returns>
        public virtual bool equals(AptObject t1, AptObject t2)
        {
            // The variable bindings start empty for every comparison, so names bound in an earlier
            // call cannot leak in.
            lVariables.clear();
            rVariables.clear();
            
            // Always uses FUZZY, so x = x + 3 and y = y + 3 count as equal when the renaming is
            // consistent.
            bool match = matchTree(t1, t2, FUZZY) && matchStructure(t1, t2, FUZZY);
            return match;
        }
        
        /// <summary>   Create an iterator for accessing all the congruence classes.
        /// 
        /// 
        /// </summary>
        /// <returns>   an iterator for all congruence classes
        /// </returns>
        public virtual java.util.Iterator iterator()
        {
            return new AptSetIterator(this);
        }
        
        /// <summary>   Matches the variables of two trees according to the mode, descending
        /// into tracked statement blocks.
        /// </summary>
        /// <param name="t1">   the first tree
        /// </param>
        /// <param name="t2">   the second tree
        /// </param>
        /// <param name="mode"> the mode of matching
        /// </param>
        /// <returns>   false if a pair of variables does not match, true otherwise
        /// </returns>
        private bool matchStructure(AptObject t1, AptObject t2, int mode)
        {
            // Different kinds return true, leaving it to matchTree, which is expected to have run
            // first, to reject them.
            if (t1.getKind() != t2.getKind())
                return true;
            
            if (t1 is AptVariable)
            {
                if (!matchVariable((AptVariable) t1, (AptVariable) t2, mode))
                    return false;
            }
            else if (t1 is AptVariableAccessExpression)
            {
                if (!matchVariable(((AptExpression) t1).getReferencedVariable(), ((AptExpression) t2).getReferencedVariable(), mode))
                    return false;
            }
            else if (t1 is AptCompoundStatement)
            {
                // Assumes both blocks are tracked with the same row shape; a missing entry or a
                // shorter second block throws.
                AptTreeBlock t1Block = (AptTreeBlock) trackedBlocks.get(t1);
                AptTreeBlock t2Block = (AptTreeBlock) trackedBlocks.get(t2);
                
                for (int i = 0; i < t1Block.stmts.Length; i++)
                {
                    for (int j = 0; j < t1Block.stmts[i].Length; j++)
                    {
                        if (!matchStructure(t1Block.stmts[i][j].tree, t2Block.stmts[i][j].tree, mode))
                            return false;
                    }
                }
                // Returns at once because the block's own children are covered by its tracked
                // statements.
                return true;
            }
            
            AptObject[] objs1 = t1.getChildren();
            AptObject[] objs2 = t2.getChildren();
            
            // Assumes the child counts are equal, as matchTree has checked; otherwise a shorter
            // objs2 throws.
            for (int i = 0; i < objs1.Length; i++)
            {
                if (!matchStructure(objs1[i], objs2[i], mode))
                    return false;
            }
            return true;
        }
        
        /// <summary>   Matches two variables according to the mode.
        /// 
        /// In the identical mode the variables must be the same. In the fuzzy mode
        /// the variables are bound to each other the first time they are seen and
        /// must keep that binding afterwards. Otherwise they must already be bound
        /// to each other.
        /// </summary>
        /// <param name="v1">   the first variable
        /// </param>
        /// <param name="v2">   the second variable
        /// </param>
        /// <param name="mode"> the mode of matching
        /// </param>
        /// <returns>   true if the variables match, false otherwise
        /// </returns>
        private bool matchVariable(AptVariable v1, AptVariable v2, int mode)
        {
            if (v1 == null || v2 == null)
                return false;
            
            // IDENTICAL mode needs the very same variable object on both sides and keeps no
            // bindings.
            if (mode == IDENTICAL)
                return v1 == v2;
            
            object lMark = lVariables.get(v1);
            object rMark = rVariables.get(v2);
            
            if (mode == FUZZY)
            {
                // Binding must be one to one: a fresh left variable fails if the right one is
                // already bound elsewhere.
                if (lMark == null)
                {
                    if (rMark != null)
                        return false;
                }
                else
                {
                    if (rMark == null)
                        return false;
                    // Both sides are bound; they match only if they share the same marker object.
                    return lMark == rMark;
                }
                
                // A new marker binds the pair, so later uses of v1 must meet v2 and nothing else.
                object mark = new object();
                lVariables.put(v1, mark);
                rVariables.put(v2, mark);
            }
            else
            {
                // STRICT mode never creates bindings, so it only accepts pairs already bound by an
                // earlier FUZZY match.
                return lMark != null && rMark != null && lMark == rMark;
            }
            return true;
        }
        
        private class AptSetIterator : java.util.Iterator
        {
            
            // The bucket currently iterated, -1 when there are no more buckets
            private int bucket;
            
            // The iterator that iterates through the current
            // cell in the array. It is always defined and
            // never null.
            private java.util.Iterator iter;
            private AptMatcher parent;

            public AptSetIterator(AptMatcher parent)
            {
                this.parent = parent;
                bucket = 0;
                // Starts on bucket 0 even when it is empty; hasNext and next move on to the next
                // non-empty bucket.
                iter = parent.buckets[0].iterator();
            }
            
            /// <summary>   Evaluates if there are more elements to the iterator. </summary>
            /// <returns>   true if there are more elements in the iteator, false otherwise
            /// </returns>
            public virtual bool hasNext()
            {
                // After moving, iter is either a fresh bucket or the exhausted last one, so this
                // stays correct at the end.
                if (!iter.hasNext())
                    next0();
                
                return iter.hasNext();
            }
            
            /// <summary>   Gets the next Object in the iterator.
            /// 
            /// 
            /// </summary>
            /// <returns>   the next object in the iterator
            /// </returns>
            public virtual System.Object next()
            {
                if (iter.hasNext())
                    return iter.next();
                
                next0();
                // When all buckets are used up, next0 leaves the old iterator in place and this
                // call throws as the standard iterator does.
                return iter.next();
            }
            
            public virtual void  remove()
            {
                throw new java.lang.UnsupportedOperationException();
            }
            
            /// <summary>   Moves on to the next non-empty bucket. </summary>
            private void  next0()
            {
                // No action necesary!!
                if (bucket < 0)
                    return;
                
                // Moves past the current bucket before searching, so the same bucket is never
                // visited twice.
                bucket++;
                
                for (; bucket < parent.buckets.Length; bucket++)
                {
                    if (parent.buckets[bucket].size() > 0)
                    {
                        iter = parent.buckets[bucket].iterator();
                        return ;
                    }
                }
                
                // If we get here then there is no more to give.
                bucket = - 1;
            }
        }
        
        /// <summary>   Prints all stored tuples to the specified printstream </summary>
        /// <param name="out">  the stream to print to
        /// </param>
        public virtual void  print(java.io.PrintStream @out)
        {
            int maxBucketSize = 0;
            
            for (int i = 0; i < buckets.Length; i++)
            {
                if (buckets[i].size() > maxBucketSize)
                    maxBucketSize = buckets[i].size();
                
                java.util.Iterator iterator = (buckets[i].iterator());
                while (iterator.hasNext())
                {
                    AptCongruentClass cClass = ((AptCongruentClass) iterator.next());
                    // Classes of one tree are skipped; a class qualifies if it meets either the
                    // depth or the weight minimum.
                    if (cClass.size() > 1)
                    {
                        if (cClass.depth() >= minDepth || cClass.weight() >= minWeight)
                        {
                            
                            @out.print("AptClass(" + cClass.depth() + "," + cClass.weight() + "): ");
                            
                            cClass.print(@out);
                            @out.println();
                        }
                    }
                }
            }
        }
        
        /// <summary>   Resets the parallel matrix. </summary>
        /// <param name="x">    x position in matrix
        /// </param>
        /// <param name="y">    y position in matrix
        /// </param>
        private void  resetMatrix(int x, int y)
        {
            // Clears row x and column y so neither statement can be paired with anything else.
            for (int i = 0; i < parallel[x].Length; i++)
                parallel[x][i] = - 1;
            
            for (int i = 0; i < parallel.Length; i++)
                parallel[i][y] = - 1;
            
            // When source and sink are the same graph, x and y are also cleared in the other role,
            // so a statement takes part in at most one pair.
            if (src == snk)
            {
                for (int i = 0; i < parallel.Length; i++)
                    parallel[i][x] = - 1;
                
                for (int i = 0; i < parallel.Length; i++)
                    parallel[y][i] = - 1;
            }
            
            // Set last so the clearing above cannot overwrite the chosen pair.
            parallel[x][y] = 1;
        }
        
        /// <summary>   Tries to form a mapping between x and y directing a link.
        /// 
        /// </summary>
        /// <param name="x">      the source
        /// </param>
        /// <param name="y">      the target
        /// </param>
        /// <param name="isDef">  the data dependence defined set
        /// </param>
        /// <param name="mode">   the mode of matching     
        /// 
        /// </param>
        private bool parallelY(int x, int y, bool isDef, int mode)
        {
            // 0 means not yet tried; 1 or -1 means already decided, and both give false here.
            if (parallel[x][y] != 0)
                return false;
            
            AptStatement xStmt = src.getStatement(x);
            AptStatement yStmt = snk.getStatement(y);
            
            // 1. The statements themselves must match.
            if (!matchTree(xStmt, yStmt, mode))
            {
                parallel[x][y] = - 1;
                return false;
            }
            
            // matchStructure runs only after matchTree has confirmed the same shape and kinds,
            // which it relies on.
            if (!matchStructure(xStmt, yStmt, mode))
            {
                parallel[x][y] = - 1;
                return false;
            }

            AptVariable[] xDepVars, yDepVars;
            
            // 2. all variables D/U need to match as well
            if (isDef)
            {
                xDepVars = src.getDefined(x);
                yDepVars = snk.getDefined(y);
            }
            else
            {
                xDepVars = src.getUsed(x);
                yDepVars = snk.getUsed(y);
            }
            
            // Variables are paired by array position, which assumes both statements list the same
            // number in matching order.
            for (int i = 0; i < xDepVars.Length; i++)
            {
                int first, second;
                
                if (isDef)
                {
                    first = src.findDefinitionNext(x, xDepVars[i]);
                    second = snk.findDefinitionNext(y, yDepVars[i]);
                }
                else
                {
                    first = src.findDefinitionPrev(x, xDepVars[i]);
                    second = snk.findDefinitionPrev(y, yDepVars[i]);
                }
                
                if (first < 0 || second < 0)
                {
                    // Both lacking a definition in that direction is consistent; only one lacking
                    // it is not.
                    if (first != second)
                    {
                        parallel[x][y] = - 1;
                        return false;
                    }
                }
                else
                {
                    // The nearest defining statements on both sides must already be a chosen pair,
                    // so pairing builds on pairs made earlier.
                    if (parallel[first][second] != 1)
                    {
                        parallel[x][y] = - 1;
                        return false;
                    }
                }
            }
            resetMatrix(x, y);
            
            return true;
        }

        /// <summary>   Retrieves the nearest <a block> parent of the specified statement.
        /// 
        /// </summary>
        /// <param name="tree">    the current node
        /// </param>
        /// <returns>   the nearest <a block> enclosing the statement or null
        /// if none exist.
        /// </returns>
        private AptCompoundStatement getRootBlock(AptObject tree)
        {
            AptObject parent = tree.getParent();
            // Only a direct parent counts; a statement nested deeper in a block yields null.
            return (parent is AptCompoundStatement) ? ((AptCompoundStatement) parent) : null;
        }

        /// <summary>   Retrieves the index of the current statement element in its parent
        /// statement node list.
        /// 
        /// </summary>
        /// <param name="stmt">  the statement array
        /// </param>
        /// <param name="item">  the statement in the tree
        /// </param>
        /// <returns>   the index of the current statement or -1
        /// </returns>
        private int getStatementIndex(AptStatement[] stmt, AptStatement item)
        {
            for (int i = 0; i < stmt.Length; i++)
            {
                if (stmt[i] == item)
                    return i;
            }
            // Compares by reference, so an equal but distinct statement is not found.
            return - 1;
        }
    
		public class LinkInfo
		{
			public AptStatement[] s1;
			public AptStatement[] s2;
			
			public LinkInfo(AptStatement[] s1, AptStatement[] s2)
			{
				this.s1 = s1;
				this.s2 = s2;
			}
			
			/// <summary>   Orders statement arrays by the start offset of their first statement. </summary>
			public class PositionComparator : java.util.Comparator
			{
				private LinkInfo parent;

				public virtual int compare(System.Object o1, System.Object o2)
				{
					AptPosition p1 = ((AptStatement[]) o1)[0].getPosition();
					AptPosition p2 = ((AptStatement[]) o2)[0].getPosition();
					// Offsets are subtracted, which is fine while the difference of two offsets
					// fits in an int.
					return p1.getStartOffset() - p2.getStartOffset();
				}
                public PositionComparator(LinkInfo parent)
				{
					this.parent = parent;
				}
			}
		}
    }
}
