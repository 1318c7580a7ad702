/*
 * Keeps a set of tuples in a growable array with a count of used slots, comparing elements by
 * reference. Sets are reused rather than recreated: clear only resets the count, filter rebuilds
 * the set inside its own array, and asArray trims the array to the count and keeps the trimmed
 * array as storage. TupleWebs reads getStorage and getUsedCount directly, so slots past the count
 * may hold stale tuples.
 */
using com.elrevia.velbero.@internal.dataflow.tuples;

namespace com.elrevia.velbero.@internal.dataflow.flowgraph
{
    
    /// <summary>The central data structure used in the dataflow framework.
    /// 
    /// This class is a set abstraction for Tuples along with common
    /// set operations like intersection, union etc.
    /// 
    /// In essence a TupleSet is used to point to Tuples that have a special
    /// relationship to a given Tuple.  Examples include successors,
    /// predecessors, active definitions and uses.
    /// 
    /// </summary>
    [com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/velbero/dataflow/flowgraph/ITupleSet;")]
    public class TupleSet : com.elrevia.velbero.dataflow.flowgraph.ITupleSet
    {
        /// <summary>
        /// The number of live slots at the front of tuplesArray; everything from this index on is
        /// unused or stale.
        /// </summary>
        private int used;
        private Tuple[] tuplesArray;
        /// <summary>
        /// One zero-length array shared by every empty set; insert never writes into it, because a
        /// full array is replaced before the write.
        /// </summary>
        private static readonly Tuple[] emptyArray = new Tuple[0];
        
        [com.ms.vjsharp.cor.JavaFlags(0)]
        public TupleSet()
        {
            tuplesArray = emptyArray;
            clear();
        }
        
        /// <summary>Is the set empty?
        /// 
        /// </summary>
        /// <returns> true is returned if the set is empty.  This means there
        /// are no elements in the set.
        /// 
        /// </returns>
        public virtual bool isEmpty()
        {
            return used == 0?true:false;
        }
        
        /// <summary>Clear a set;
        /// 
        /// After this call the set is empty.  The point of this method is to
        /// avoid creating new temporary TupleSets on needs basis.
        /// 
        /// </summary>
        public virtual void  clear()
        {
            used = 0;
        }
        
        public virtual bool intersect(TupleSet s)
        {
            return filter(s.asArray());
        }
        
        /// <summary> Keeps only the elements of this TupleSet that also occur in
        /// the given array.
        /// 
        /// </summary>
        /// <param name="a">Array of elements.
        /// 
        /// </param>
        /// <returns> it returns TRUE if the TupleSet has changed after the call.
        /// 
        /// </returns>
        public virtual bool filter(Tuple[] a)
        {
            // Rebuilds the set in place: after clear, kept tuples are written back into the same
            // array, and each lands at an index no higher than the one it is read from, so no
            // unread tuple is overwritten. The result is true exactly when the count dropped.
            Tuple[] backup = tuplesArray;
            
            int backupUsed = used;
            
            clear();
            
            for (int i = 0;i < backupUsed;i++)
            {
                for (int j = 0;j < a.Length;j++)
                {
                    if (backup[i] == a[j])
                    {
                        insert(a[j]);
                        break;
                    }
                }
            }
            return backupUsed != used?true:false;
        }
        
        /// <summary>Inserts a TupleSet into the current TupleSet one at a time
        /// using the insert(Tuple) method.
        /// 
        /// </summary>
        /// <param name="s">The TupleSet to be inserted.
        /// 
        /// 
        /// </param>
        public virtual bool insert(TupleSet s)
        {
            return insert(s.asArray());
        }
        
        public virtual bool insert(Tuple[] ts)
        {
            bool retValue = false;
            // A null array adds nothing; the result is true if any tuple was new.
            if (ts != null)
            {
                for (int i = 0;i < ts.Length;i++)
                {
                    retValue |= insert(ts[i]);
                }
            }
            return retValue;
        }
        
        /// <summary>inserts a Tuple into this set.  If an identical element is found
        /// in the set it is ignored.  The test is based on reference identity
        /// only.
        /// 
        /// </summary>
        /// <param name="t">The Tuple to be inserted.
        /// 
        /// </param>
        /// <returns> true if the Tuple was added to the set.
        /// 
        /// </returns>
        public virtual bool insert(Tuple t)
        {
            // The duplicate test is a linear scan by reference, so each insert costs time in
            // proportion to the set size.
            for (int i = 0;i < used;i++)
            {
                if (t == tuplesArray[i])
                {
                    return false;
                }
            }
            // A full array grows by 20 slots: a set holding 20 tuples in 20 slots moves to 40
            // slots and stores the new tuple at index 20.
            if (used == tuplesArray.Length)
            {
                Tuple[] newTuples = new Tuple[used + 20];
                System.Array.Copy((System.Array) tuplesArray, 0, (System.Array) newTuples, 0, used);
                tuplesArray = newTuples;
            }
            tuplesArray[used] = t;
            used++;
            return true;
        }
        
        /// <summary>
        /// Returns the raw backing array, which may be longer than the set; only the first
        /// getUsedCount entries are members.
        /// </summary>
        [com.ms.vjsharp.cor.JavaFlags(16)]
        public Tuple[] getStorage()
        {
            return tuplesArray;
        }
        
        [com.ms.vjsharp.cor.JavaFlags(16)]
        public int getUsedCount()
        {
            return used;
        }
        
        /// <summary>
        /// Trims storage to exactly the used count and keeps the trimmed array, so the caller
        /// receives the live storage. For example, with 3 tuples in 20 slots a new 3-slot array is
        /// stored and returned, and the next insert has to grow it again.
        /// </summary>
        public virtual Tuple[] asArray()
        {
            if (used != tuplesArray.Length)
            {
                Tuple[] a = new Tuple[used];
                System.Array.Copy((System.Array) tuplesArray, 0, (System.Array) a, 0, used);
                tuplesArray = a;
            }
            return tuplesArray;
        }
        
        public virtual com.elrevia.velbero.dataflow.flowgraph.ITuple[] getTuples()
        {
            return asArray();
        }
        
        public virtual System.String printBrief()
        {
            System.Text.StringBuilder buf = new System.Text.StringBuilder();
            
            buf.Append(" [");
            for (int i = 0;i < used;i++)
            {
                if (i != 0)
                {
                    buf.Append(", ");
                }
                // Prints tuple ids in insertion order, not sorted.
                buf.Append((System.Int32) tuplesArray[i].getTupleId());
            }
            buf.Append("]\n");
            return buf.ToString();
        }
        
        /// <summary>
        /// Shallow copy: the clone shares tuplesArray with the original until one of them grows or
        /// trims it.
        /// </summary>
        [com.ms.vjsharp.cor.JavaFlags(4227077)]
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        public virtual System.Object MemberwiseClone()
        {
            com.ms.vjsharp.lang.ObjectImpl.clone((System.Object) this);
            return base.MemberwiseClone();
        }
        
        [com.ms.vjsharp.cor.JavaFlags(4227073)]
        public override System.String ToString()
        {
            return com.ms.vjsharp.lang.ObjectImpl.jloToString((System.Object) this);
        }
    }
}
