/*
 * Groups expression tuples into webs with a union-find over their positions in the given array.
 * Each entry of webs is a parent index, and every tuple starts as its own root. The merge calls
 * join webs, and extract turns each root into one TupleSet.
 */
using com.elrevia.velbero.@internal.dataflow.tuples;
using java.lang;
namespace com.elrevia.velbero.@internal.dataflow.flowgraph
{
	public class TupleWebs
	{
		public TupleWebs(com.elrevia.velbero.@internal.dataflow.tuples.ExprTuple[] tuplesArray)
		{
			tuples = tuplesArray;
			TupleWebs self = this;
			int i;
			self.webs = new int[tuplesArray.Length];
			for (i = 0; i < webs.Length; i++)
			{
				webs[i] = i;
			}
		}

		/// <summary>
		/// Counts the members of each root and then numbers the non-empty roots densely in index
		/// order. The final loop reads webs[k] directly, which is sound because the first loop's
		/// findRoot set every entry to its root.
		/// </summary>
		public virtual TupleSet[] extract()
		{
			TupleWebs self = this;
			int[] ci = new int[webs.Length];
			int[] ctr = new int[webs.Length];
			for (int i = 0; i < webs.Length; i++)
			{
				ci[self.findRoot(i)]++;
			}
			
			int count = 0;
			for (int j1 = 0; j1 < ci.Length; j1++)
			{
				if (ci[j1] != 0)
				{
					ctr[j1] = count;
					count++;
				}
			}

			TupleSet[] newSets = new TupleSet[count];

			for (int j = 0; j < ci.Length; j++)
			{
				if (ci[j] != 0)
				{
					newSets[ctr[j]] = new TupleSet();
				}
			}
			
			for (int k = 0; k < webs.Length; k++)
			{
				newSets[ctr[webs[k]]].insert((tuples[k]));
			}
			
			return newSets;
		}
		
		/// <summary>
		/// Joins every live element with the first one.
		/// </summary>
		public virtual void  merge(TupleSet ts)
		{
			Tuple[] storage = ts.getStorage();
			int len = ts.getUsedCount();
			if (storage.Length > 1)
			{
				ExprTuple et = (ExprTuple) storage[0];
				for (int i = 1; i < len; i++)
				{
					merge(et, (ExprTuple) storage[i]);
				}
			}
		}
		
		/// <summary>
		/// Joins t with the first element of ts, and does nothing when ts is empty.
		/// </summary>
		public virtual void  merge(TupleSet ts, ExprTuple t)
		{
			Tuple[] storage = ts.getStorage();
			int len = ts.getUsedCount();
			if (len != 0)
			{
				merge((ExprTuple) storage[0], t);
			}
		}
		
		public virtual void  merge(ExprTuple t1, ExprTuple t2)
		{
			TupleWebs self = this;
			int b1 = self.findRoot(self.findIndex(t1));
			int b2 = self.findRoot(self.findIndex(t2));
			if (b1 != b2)
			{
				// The root of t2's web is placed under the root of t1's web.
				webs[b2] = b1;
			}
		}
		
		/// <summary>
		/// Only the starting index is pointed straight at the root; the nodes in between keep their
		/// links.
		/// </summary>
		private int findRoot(int a)
		{
			int i = a;
			while (webs[i] != i)
				i = webs[i];
			
			webs[a] = i;
			return i;
		}
		
		/// <summary>
		/// A tuple missing from the array is printed to standard error before the Error is thrown.
		/// </summary>
		private int findIndex(ExprTuple t)
		{
			for (int i = 0; i < tuples.Length; i++)
				if (tuples[i] == t)
					return i;
			t.print(java.lang.System.err);
			throw new java.lang.Error("TupleWebs.Webs_construction_consistency_check_1");
		}

		private int[] webs;
		private ExprTuple[] tuples;
	}
}
