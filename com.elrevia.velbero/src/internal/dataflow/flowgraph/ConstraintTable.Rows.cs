/*
 * Finds or appends a row for a basic block across three parallel arrays: blocks, indices and
 * values. Lookup is a linear scan over the first nBlocks entries.
 */
using com.elrevia.velbero.dataflow.flowgraph;
using com.elrevia.velbero.dataflow.values;

namespace com.elrevia.velbero.@internal.dataflow.flowgraph
{
	public partial class ConstraintTable
	{
		/// <summary> The row of the block, made empty at the end of the table when it has none. </summary>
		private int addBlock(IBasicBlock block)
		{
			// Blocks are compared by reference, so two distinct block objects always get separate
			// rows.
			for (int i = 0; i < nBlocks; i++)
			{
				if (blocks[i] == block)
				{
					return i;
				}
			}
			// All three arrays grow together, so a row index stays valid in each. The first growth
			// gives 4 slots, and adding a fifth block doubles the length to 8.
			if (blocks == null || nBlocks == blocks.Length)
			{
				int size = blocks == null ? 4 : blocks.Length * 2;
				IBasicBlock[] newBlocks = new IBasicBlock[size];
				int[][] newIndices = new int[size][];
				AptValueDomain[][] newValues = new AptValueDomain[size][];
				if (blocks != null)
				{
					System.Array.Copy(blocks, newBlocks, nBlocks);
					System.Array.Copy(indices, newIndices, nBlocks);
					System.Array.Copy(values, newValues, nBlocks);
				}
				blocks = newBlocks;
				indices = newIndices;
				values = newValues;
			}
			blocks[nBlocks] = block;
			indices[nBlocks] = null;
			values[nBlocks] = null;
			// Returns the new row's index, then counts the row.
			return nBlocks++;
		}
	}
}
