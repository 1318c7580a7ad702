namespace com.elrevia.velbero.audit.dc
{
    /// <summary>   A set of statement trees that are congruent.
    /// 
    /// This class is used to implement a collection of statement trees 
    /// structured so as to have subsets that are mutually congruent.
    /// 
    /// If two trees are congruent then any one can be replaced with the other
    /// in the contex they appear, (where they make sense). 
    /// 
    /// The opering assumption is that the structure should support some 
    /// optimization function, which can use it to test which statement trees are
    /// actually replaceable. In that way ca the optimization speed be improved.
    /// </summary>
    public class AptCongruentClass
    {
        // The representative for this congruence class
        private AptTree rep;
        
        // The elements of this congruence class
        private java.util.LinkedList elements;
        
        /// <summary>   Creates a congruence class, containing the first tree and using it 
        /// as representative. 
        /// </summary>
        /// <param name="rep">  the representative and the first elelement
        /// </param>
        public AptCongruentClass(AptTree rep)
        {
            // The representative is fixed for the life of the class, so depth and weight always
            // come from the first tree added.
            this.rep = rep;
            // Only trees added later through add get their cclass set here; the first tree's
            // cclass is set by whoever created the class.
            elements = new java.util.LinkedList();
            elements.add(rep);
        }
        
        /// <summary>   Adds a new element to this congruence class. </summary>
        /// <param name="t">    the new element
        /// </param>
        public virtual void  add(AptTree t)
        {
            elements.add(t);
            // Keeps the back reference in step with membership, so a tree always points at the
            // class that lists it.
            t.cclass = this;
        }
        
        /// <summary>   Returns the number of elements in this class. </summary>
        /// <returns>   the number of elements in this class, 0 after a reset
        /// </returns>
        public virtual int size()
        {
            // After reset the list is null, so size reports 0 instead of failing; iterator and
            // print still assume a list.
            return (elements == null)?0:elements.size();
        }
        
        /// <summary>   Reset the cclass entirely. </summary>
        public virtual void  reset()
        {
            // Drops the list rather than emptying it, so only size stays usable afterwards.
            elements = null;
        }
        /// <summary>   An iterator for running through all elements of this class. </summary>
        public virtual java.util.Iterator iterator()
        {
            return elements.iterator();
        }
        
        /// <summary>   Retrieves the depth of the representative.
        /// 
        /// By definition this is also the depth of all members of this class.
        /// </summary>
        /// <returns>   the depth of the representative
        /// </returns>
        public virtual int depth()
        {
            return rep.depth;
        }
        
        /// <summary>   Retrieves the weight of the representative.
        /// 
        /// By definition this is also the weight of all members of this class.
        /// </summary>
        /// <returns>   the weight of the representative
        /// </returns>
        public virtual int weight()
        {
            return rep.weight;
        }
        
        /// <summary>   Checks if a tree belongs to this class, that is if it matches
        /// the representative. </summary>
        /// <param name="t">    the tree to check
        /// </param>
        /// <returns>   true if the tree matches the representative, false otherwise.
        /// </returns>
        /// <seealso cref="AptTree.match">
        /// </seealso>
        public virtual bool match(AptTree t)
        {
            // A match needs equal hashes plus a strict tree match against the representative, so
            // members are only compared to it and never to each other.
            return rep.match(t);
        }
        
        /// <summary>   Prints all the elements of this class to the specified printstream. </summary>
        /// <param name="out">  the stream to print to
        /// </param>
        public virtual void  print(java.io.PrintStream @out)
        {
            java.util.Iterator iterator = elements.iterator();
            AptTree otmp;
            while (iterator.hasNext())
            {
                otmp = ((AptTree) iterator.next());
                // Members are written on one line, separated by spaces, with no trailing line
                // break; the caller ends the line.
                @out.print(otmp.tree + " ");
            }
        }
    }
}
