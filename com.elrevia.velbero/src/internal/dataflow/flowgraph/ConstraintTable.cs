/*
 * Maps basic blocks to rows of variable-index and value-domain pairs, with each variable at most
 * once per row. include adds a whole ConstraintCollection or a single constraint to a block's row,
 * and joins the value when the variable is already present. find looks one constraint up.
 * disseminate folds every row into the owning BasicBlock's in array, joining with whatever is
 * already there.
 */
using com.elrevia.velbero.dataflow.flowgraph;
using com.elrevia.velbero.dataflow.values;
using System.Text;

namespace com.elrevia.velbero.@internal.dataflow.flowgraph
{
	
	
	public partial class ConstraintTable
	{
		private IBasicBlock[] blocks;
		private int[][] indices;
		private AptValueDomain[][] values;
		private int nBlocks;
		
		public virtual void  clear()
		{
			// Only the row count is reset. find, disseminate and printBrief read only rows below
			// nBlocks.
			nBlocks = 0;
		}
		
		public virtual AptValueDomain find(IBasicBlock block, int variableIndex)
		{
			if (blocks == null)
			{
				return null;
			}
			
			// Blocks are matched by reference. The first entry for the variable is returned, and
			// null means the block has no constraint for it.
			for (int i = 0; i < nBlocks; i++)
			{
				if (blocks[i] == block)
				{
					int[] ind = indices[i];
					for (int j = 0; j < ind.Length; j++)
					{
						if (ind[j] == variableIndex)
						{
							return values[i][j];
						}
					}
				}
			}
			return null;
		}
		
		public void  disseminate()
		{
			if (blocks != null)
			{
				// Rows and their entries are walked from last to first. Each block's in array is
				// indexed directly by variable index, so it must be long enough for every index
				// recorded for that block.
				for (int i = nBlocks - 1; i >= 0; --i)
				{
					AptValueDomain[] incoming = ((BasicBlock) blocks[i]).@in;
					int[] ind = indices[i];
					AptValueDomain[] vals = values[i];
					int nCstr = ind.Length;
					for (int j = nCstr - 1; j >= 0; --j)
					{
						int var_idx = ind[j];
						// An empty slot takes the constraint as is, since there is nothing to join
						// with yet.
						if (incoming[var_idx] == null)
						{
							incoming[var_idx] = vals[j];
						}
						else
						{
							incoming[var_idx] = incoming[var_idx].join(vals[j]);
						}
					}
				}
			}
		}
		
		public virtual void  include(IBasicBlock block, ConstraintCollection coll)
		{
			var this_ = this;
			var nCstr = coll.getSize();
			// An empty collection adds no row, so a block without constraints never appears in the
			// table.
			if (nCstr != 0)
			{
				var idx = this_.addBlock(block);
				for (int i = 0; i < nCstr; ++i)
				{
					this_.addEntry(idx, coll.getIndex(i), coll.getConstraint(i));
				}
			}
		}
		
		public virtual void  include(IBasicBlock block, int varIndex, AptValueDomain constraint)
		{
			var this_ = this;
			// Unlike the collection overload, this always registers the block, even for a single
			// constraint.
			var idx = this_.addBlock(block);
			this_.addEntry(idx, varIndex, constraint);
		}
		
		public ConstraintTable()
		{
			clear();
		}
		
		private void  addEntry(int blockIdx, int varIndex, AptValueDomain val)
		{
			// A new row starts with one entry. Each later new variable grows it by exactly one
			// slot and copies the old entries, so the row sizes go 1, 2, 3.
			var tarr = indices[blockIdx];
			if (indices[blockIdx] == null)
			{
				indices[blockIdx] = new int[1];
				values[blockIdx] = new AptValueDomain[1];
				indices[blockIdx][0] = varIndex;
				values[blockIdx][0] = val;
				return ;
			}
			
			for (int i = 0; i < tarr.Length; ++i)
			{
				if (tarr[i] == varIndex)
				{
					// An existing entry whose value is null takes val directly instead of joining.
					if (values[blockIdx][i] != null)
					{
						values[blockIdx][i] = values[blockIdx][i].join(val);
					}
					else
					{
						values[blockIdx][i] = val;
					}
					return ;
				}
			}
			var curSize = tarr.Length;
			var newSize = curSize + 1;
			var newIndices = new int[newSize];
			var tarr2 = values[blockIdx];
			var newTarr2 = new AptValueDomain[newSize];
			for (int i = 0; i < curSize; ++i)
			{
				newIndices[i] = tarr[i];
				newTarr2[i] = tarr2[i];
			}
			
			newIndices[curSize] = varIndex;
			newTarr2[curSize] = val;
			indices[blockIdx] = newIndices;
			values[blockIdx] = newTarr2;
		}
		
		public virtual System.String printBrief()
		{
			var textOutput = new StringBuilder();
			
			textOutput.Append(" . Dump of constraint table:\n");
			// A null blocks array means nothing was ever added. Otherwise each row prints its
			// block id and then one var[index] line per entry.
			if (blocks == null)
			{
				textOutput.Append(" . EMPTY\n");
				return textOutput.ToString();
			}
			else
			{
				for (int i = 0; i < nBlocks; i++)
				{
					textOutput.Append(" . . For block ");
					if (blocks[i] == null)
					{
						textOutput.Append("<EMPTY>\n");
					}
					else
					{
						textOutput.Append("id = " + ((BasicBlock) blocks[i]).getBlockId() + "\n");
					}
					
					for (int j = 0; j < indices[i].Length; j++)
					{
						com.elrevia.velbero.apt.AptObject lang = ((AptValueDomain) values[i][j]).getSymbolicValue();
						textOutput.Append(" var[" + indices[i][j] + "] = ");
						textOutput.Append(((AptValueDomain) values[i][j]).printBrief(lang.getLanguage()));
						textOutput.Append("\n");
					}
				}
				
				return textOutput.ToString();
			}
		}
	}
}
