/*
 * Keeps per-variable constraints in two parallel arrays, where entry i pairs a variable index with
 * its AptValueDomain value and size counts the live entries. push merges a value by join when its
 * variable is already present, so each variable index appears at most once; otherwise it appends,
 * growing the arrays when they are full. Readers walk the entries by position with getSize,
 * getIndex and getConstraint, where valid positions run from 0 to getSize() - 1.
 */
namespace com.elrevia.velbero.@internal.dataflow.flowgraph
{
	public class ConstraintCollection
	{
		private int[] variableIndex;
		private com.elrevia.velbero.dataflow.values.AptValueDomain[] constraint;
		private int size;
		
		public virtual void  push(com.elrevia.velbero.dataflow.flowgraph.IVar var, com.elrevia.velbero.dataflow.values.AptValueDomain value)
		{
			com.elrevia.velbero.dataflow.values.AptValueDomain myValue = value;
			// A type of 0 on either side skips the check. Two different nonzero types pass only
			// when both are among 14, 15 and 16; otherwise both sides are written to standard
			// error and an Error is thrown before anything is stored.
			if (myValue.getValueType() != 0 && var.getValueType() != 0 && myValue.getValueType() != var.getValueType())
			{
				if((myValue.getValueType() != 15 && myValue.getValueType() != 16 && myValue.getValueType() != 14) || (var.getValueType() != 15 && var.getValueType() != 16 && var.getValueType() != 14))
				{
					java.lang.System.err.print(new System.Text.StringBuilder().Append(new System.Text.StringBuilder().Append("===== Var [ ").Append(var.getValueType()).ToString()).Append("]").ToString());
					((Var) var).printBrief(java.lang.System.err);
					java.lang.System.err.println();
					java.lang.System.err.print(new System.Text.StringBuilder().Append(new System.Text.StringBuilder().Append("===== Val [").Append(myValue.getValueType()).ToString()).Append("]").ToString());
					myValue.printBrief(java.lang.System.err);
					java.lang.System.err.println();
					throw new java.lang.Error(" Bad var assignment");
				}
			}
			int var_index = ((Var) var).getVarIndex();
			int i;
			if (variableIndex != null)
			{
				for (i = 0; i < size; i++)
				{
					if (variableIndex[i] == var_index)
					{
						constraint[i] = constraint[i].join(value);
						return ;
					}
				}
				// Full arrays grow by five slots: the first push allocates length 1, the second
				// push grows it to 6, and the seventh grows it to 11.
				if (size == variableIndex.Length)
				{

					int[] newSizeVarIndex = new int[variableIndex.Length + 5];
					com.elrevia.velbero.dataflow.values.AptValueDomain[] newSizeConstraint = new com.elrevia.velbero.dataflow.values.AptValueDomain[variableIndex.Length + 5];
					java.lang.System.arraycopy(variableIndex, 0, newSizeVarIndex, 0, size);
					java.lang.System.arraycopy(constraint, 0, newSizeConstraint, 0, size);
					variableIndex = newSizeVarIndex;
					constraint = newSizeConstraint;
				}
			}
			else
			{
				this.variableIndex = new int[1];
				this.constraint = new com.elrevia.velbero.dataflow.values.AptValueDomain[1];
			}
			variableIndex[size] = var_index;
			constraint[size] = value;
			size++;
		}
		
		public ConstraintCollection()
		{
			
			InitBlock();
		}
		private void  InitBlock()
		{
			variableIndex = null;
			constraint = null;
			size = 0;
		}
		[com.ms.vjsharp.cor.JavaFlags(17)]
		public int getSize()
		{
			return size;
		}
		[com.ms.vjsharp.cor.JavaFlags(17)]
		public int getIndex(int i)
		{
			return variableIndex[i];
		}
		[com.ms.vjsharp.cor.JavaFlags(17)]
		public com.elrevia.velbero.dataflow.values.AptValueDomain getConstraint(int i)
		{
			return constraint[i];
		}
	}
}
