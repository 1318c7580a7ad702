/*
 * Collects one block's constraints as parallel arrays of variable indices and value domains, with
 * at most one entry per variable. push drops bad assignments. It joins a value for a variable
 * already present into that entry, and otherwise appends a new one. Readers walk entries 0 to
 * getSize()-1 with getIndex and getConstraint, as ConstraintTable.include does.
 */
using System;
using com.elrevia.velbero.@internal.dataflow.tuples;
using com.elrevia.velbero.dataflow.flowgraph;
using com.elrevia.velbero.dataflow.values;
using com.elrevia.velbero.util;

namespace com.elrevia.velbero.@internal.dataflow.flowgraph
{
	
	
	public class ConstraintCollection
	{
		
		private int[] indices;
		
		private AptValueDomain[] values;
		
		private int size;
		
		public virtual void  push(IVar var, AptValueDomain value)
		{
			var av = (AptValueDomain) value;
			
			/*
			* push() digests all bad constraints.
			*/
			if (ExprTuple.isBadAssignment(var, av))
			{
				if (ErrorLog.debug)
				{
					com.elrevia.velbero.apt.AptObject lang = value.getSymbolicValue();
					System.Text.StringBuilder buff = new System.Text.StringBuilder("Bad constraint:\n");
					buff.Append("===== Var [ " + var.getValueType() + "]\n");
					buff.Append(((Var) var).printBrief());
					buff.Append("===== Val [" + av.printBrief(lang.getLanguage()) + "]\n");
					buff.Append(av.printBrief(lang.getLanguage()));
					ErrorLog.log(1, buff.ToString());
				}
				return;
			}
			
			int idx = ((Var) var).getVarIndex();
			
			if (indices != null)
			{
				// Only the first size slots are live, so the search stops there rather than at the
				// array length.
				for (int i = 0; i < size; ++i)
				{
					if (indices[i] == idx)
					{
						// A repeated variable keeps its slot, so the collection never holds two
						// entries for one index.
						values[i] = values[i].join(value);
						return ;
					}
				}
				// Capacity starts at 1 and grows by 5 whenever it is full, e.g. 1, 6, 11. Only the
				// size live entries are copied over.
				if (size == indices.Length)
				{
					int[] new_indices = new int[indices.Length + 5];
					AptValueDomain[] new_values = new AptValueDomain[indices.Length + 5];
					
					var temp = (Array) indices;
					var temp2 = (Array) new_indices;
					Array.Copy(temp, 0, temp2, 0, size);
					
					temp = (Array) values;
					temp2 = (Array) new_values;
					Array.Copy(temp, 0, temp2, 0, size);
					
					indices = new_indices;
					values = new_values;
				}
			}
			else
			{
				indices = new int[1];
				values = new AptValueDomain[1];
			}
			indices[size] = idx;
			values[size] = value;
			++size;
		}
		
		public ConstraintCollection()
		{
			indices = null;
			values = null;
			size = 0;
		}
		
		public int getSize()
		{
			return size;
		}
		
		public int getIndex(int i)
		{
			return indices[i];
		}
		
		public AptValueDomain getConstraint(int i)
		{
			return values[i];
		}
	}
}
