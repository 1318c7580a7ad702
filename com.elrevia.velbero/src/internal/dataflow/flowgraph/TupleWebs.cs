/*
 * Groups expression tuples into webs using a union-find over their positions in the array given to
 * the constructor. merge joins the webs of two tuples, or of all tuples in a set, and extract
 * returns one TupleSet per web. Tuples are looked up by reference, so only tuples from the
 * constructor array may be merged.
 */
using com.elrevia.velbero.util;
using com.elrevia.velbero.@internal.dataflow.tuples;

namespace com.elrevia.velbero.@internal.dataflow.flowgraph
{
    
    public class TupleWebs
    {
        /// <summary>
        /// Parent index for each tuple position; a position that points to itself is the root of
        /// its web.
        /// </summary>
        private int[] links;
        private ExprTuple[] tuples;
        
        [com.ms.vjsharp.cor.JavaFlags(0)]
        public TupleWebs(ExprTuple[] tuplesArray)
        {
            this.tuples = tuplesArray;
            TupleWebs thisTupleWebs = this;
            
            thisTupleWebs.links = new int[tuplesArray.Length];
            for (int i = 0;i < links.Length;i++)
            {
                links[i] = i;
            }
        }
        
        [com.ms.vjsharp.cor.JavaFlags(0)]
        public virtual TupleSet[] extract()
        {
            TupleWebs thisTupleWebs = this;
            
            // Counts members per root, then numbers the roots densely in index order. Calling
            // top(i) in the first loop leaves links[i] pointing straight at its root, which the
            // last loop relies on. Example: with 4 tuples, after merging 0 with 1 and 2 with 3,
            // roots 0 and 2 become sets 0 and 1, holding tuples 0 and 1 and tuples 2 and 3.
            int[] usage = new int[links.Length];
            int[] indexMap = new int[links.Length];
            for (int i = 0;i < links.Length;i++)
            {
                usage[thisTupleWebs.top(i)]++;
            }
            int k = 0;
            for (int i = 0;i < usage.Length;i++)
            {
                if (usage[i] != 0)
                {
                    indexMap[i] = k++;
                }
            }
            TupleSet[] tsRet = new TupleSet[k];
            for (int i = 0;i < usage.Length;i++)
            {
                if (usage[i] != 0)
                {
                    tsRet[indexMap[i]] = new TupleSet();
                }
            }
            for (int i = 0;i < links.Length;i++)
            {
                tsRet[indexMap[links[i]]].insert((Tuple) this.tuples[i]);
            }
            return tsRet;
        }
        
        [com.ms.vjsharp.cor.JavaFlags(0)]
        public virtual void  merge(TupleSet ts)
        {
            // Joins every element with the first one, stopping at the used count so stale slots
            // are not read.
            Tuple[] g = ts.getStorage();
            int uC = ts.getUsedCount();
            
            if (g.Length > 1)
            {
                ExprTuple it = (ExprTuple) g[0];
                for (int i = 1;i < uC;i++)
                {
                    merge(it, (ExprTuple) g[i]);
                }
            }
        }
        
        [com.ms.vjsharp.cor.JavaFlags(0)]
        public virtual void  merge(TupleSet ts, ExprTuple t)
        {
            Tuple[] g = ts.getStorage();
            int uC = ts.getUsedCount();
            
            // An empty set leaves the webs unchanged; otherwise t joins the web of the set's first
            // element.
            if (uC != 0)
            {
                merge((ExprTuple) g[0], t);
            }
        }
        
        [com.ms.vjsharp.cor.JavaFlags(0)]
        public virtual void  merge(ExprTuple t1, ExprTuple t2)
        {
            TupleWebs thisTupleWebs = this;
            // The root of t2's web is attached under the root of t1's web; tuples already in the
            // same web are left as they are.
            int aTop = thisTupleWebs.top(thisTupleWebs.find(t1));
            int bTop = thisTupleWebs.top(thisTupleWebs.find(t2));
            if (aTop != bTop)
            {
                links[bTop] = aTop;
            }
        }
        
        /// <summary>
        /// Follows parent links to the root, then points only the starting position directly at
        /// that root.
        /// </summary>
        private int top(int idx)
        {
            int start = idx;
            while (links[idx] != idx)
            {
                idx = links[idx];
            }
            links[start] = idx;
            return idx;
        }
        
        /// <summary>
        /// A linear search by reference; a tuple that is not in the constructor array throws
        /// java.lang.Error, after its brief is logged when ErrorLog.debug is set.
        /// </summary>
        private int find(ExprTuple t)
        {
            for (int i = 0;i < tuples.Length;i++)
            {
                if (tuples[i] == t)
                {
                    return i;
                }
            }
            if (ErrorLog.debug)
            {
                ErrorLog.log(1, t.printBrief());
            }
            throw new java.lang.Error("TupleWebs.Webs_construction_consistency_check_1");
        }
        
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        [com.ms.vjsharp.cor.JavaFlags(4227077)]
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
