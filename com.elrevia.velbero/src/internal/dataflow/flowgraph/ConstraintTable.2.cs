/*
 * Maps basic blocks to sets of per-variable constraints, with row i of the parallel arrays blocks,
 * variableIndex and constraint describing one block and size counting the rows in use. include
 * resolves a block to its row through find(block) and merges constraints into that row one
 * variable at a time, joining values for a variable already present. disseminate then folds every
 * stored constraint into the matching slot of its block's in array. clear only resets the row
 * count and leaves the arrays allocated.
 */
namespace com.elrevia.velbero.@internal.dataflow.flowgraph
{
	
	public partial class ConstraintTable
	{
		private com.elrevia.velbero.dataflow.flowgraph.IBasicBlock[] blocks;
		private int[][] variableIndex;
		private com.elrevia.velbero.dataflow.values.AptValueDomain[][] constraint;
		private int size;
		
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public virtual void  clear()
		{
			size = 0;
		}
		
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public virtual com.elrevia.velbero.dataflow.values.AptValueDomain find(com.elrevia.velbero.dataflow.flowgraph.IBasicBlock block, int variableIndex)
		{
			if (blocks == null)
				return null;
			for (int i = 0; i < size; i++)
			{
				if (blocks[i] == block)
				{
					int[] indexes = this.variableIndex[i];
					for (int j = 0; j < indexes.Length; j++)
						if (indexes[j] == variableIndex)
							return constraint[i][j];
				}
			}
			return null;
		}
		
		[com.ms.vjsharp.cor.JavaFlags(16)]
		public void  disseminate()
		{
			if (blocks == null)
				return ;
			// Rows are visited from last to first. An empty slot in the block's in array takes the
			// constraint as is, and an occupied slot is joined with it.
			int i = size;
			while (--i >= 0)
			{
				com.elrevia.velbero.dataflow.values.AptValueDomain[] in_Renamed = ((BasicBlock) blocks[i]).@in;
				int[] indexes = variableIndex[i];
				com.elrevia.velbero.dataflow.values.AptValueDomain[] constraints = constraint[i];
				
				int j = indexes.Length;
				while (--j >= 0)
				{
					int vi = indexes[j];
					if (in_Renamed[vi] == null)
						in_Renamed[vi] = constraints[j];
					else
						in_Renamed[vi] = in_Renamed[vi].join(constraints[j]);
				}
			}
		}
		
		public virtual void  include(com.elrevia.velbero.dataflow.flowgraph.IBasicBlock block, ConstraintCollection coll)
		{
			int constraintCount = coll.getSize();
			if ((constraintCount != 0))
			{
				int __index = this.find(block);
				for (int constraintNum = 0; constraintNum < constraintCount; constraintNum++)
				{
					this.include(__index, coll.getIndex(constraintNum), coll.getConstraint(constraintNum));
				}
			}
		}
		
		public virtual void  include(com.elrevia.velbero.dataflow.flowgraph.IBasicBlock block, int varIndex, com.elrevia.velbero.dataflow.values.AptValueDomain constraint)
		{
			int index = this.find(block);
			this.include(index, varIndex, constraint);
		}
		
		public ConstraintTable()
		{
			
			clear();
		}
		/// <summary>
		/// A new variable copies the row into arrays one element longer, e.g. a row holding
		/// variables 3 and 7 becomes 3, 7, 9 after including variable 9. A variable already present
		/// is joined instead, and an empty row starts with one entry.
		/// </summary>
		private void  include(int index, int variableIndex, com.elrevia.velbero.dataflow.values.AptValueDomain constraint)
		{
			int[] var_indexes = this.variableIndex[index];
			int i;
			if (this.variableIndex[index] == null)
			{
				this.variableIndex[index] = new int[1];
				this.constraint[index] = new com.elrevia.velbero.dataflow.values.AptValueDomain[1];
				this.variableIndex[index][0] = variableIndex;
				this.constraint[index][0] = constraint;
				return ;
			}
			for (i = 0; i < var_indexes.Length; i++)
			{
				if (var_indexes[i] == variableIndex)
				{
					if (this.constraint[index][i] != null)
						this.constraint[index][i] = this.constraint[index][i].join(constraint);
					else
						this.constraint[index][i] = constraint;
					return ;
				}
			}
			int oldLength = var_indexes.Length;
			int newLength = oldLength + 1;
			int[] newIndexes = new int[newLength];
			com.elrevia.velbero.dataflow.values.AptValueDomain[] oldConstraints = this.constraint[index];
			com.elrevia.velbero.dataflow.values.AptValueDomain[] newConstraints = new com.elrevia.velbero.dataflow.values.AptValueDomain[newLength];
			for (int j = 0; j < oldLength; j++)
			{
				newIndexes[j] = var_indexes[j];
				newConstraints[j] = oldConstraints[j];
			}
			newIndexes[oldLength] = variableIndex;
			newConstraints[oldLength] = constraint;
			this.variableIndex[index] = newIndexes;
			this.constraint[index] = newConstraints;
		}
		
		public virtual void  print(java.io.PrintStream out_Renamed)
		{
			out_Renamed.println(" . Dump of constraint table:");
			if (blocks == null)
			{
				out_Renamed.println(" . EMPTY");
				return ;
			}
			for (int i = 0; i < size; i++)
			{
				out_Renamed.print(" . . For block ");
				// A row whose block is null prints as <EMPTY>, but its constraints are still
				// listed.
				if (blocks[i] == null)
					out_Renamed.println("<EMPTY>");
				else
					out_Renamed.println("id = " + ((BasicBlock) blocks[i]).getBlockId());
				for (int j = 0; j < variableIndex[i].Length; j++)
				{
					out_Renamed.print(" var[" + variableIndex[i][j] + "] = ");
					constraint[i][j].printBrief(out_Renamed);
					out_Renamed.println();
				}
			}
		}
	}
}
